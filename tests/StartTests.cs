/*
 * Checks what a booted game shows and stores: the menu labels, the quit flow started by the Escape
 * key, a new player's starting save, and the values that come back after Restart reloads the save.
 * Daily tasks are tested by moving lastLogin and then revisiting the menu, where the reset shows
 * up.
 */
using System;
using Xunit;

namespace Game.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void BootShowsTheMenuAndEscapeAsksToQuit()
        {
            string menu = Boot();
            Assert.Contains("MenuView/LBL_VERSION = Version: 1.0", menu);
            Assert.Contains("LBL_DAILY_LOGIN_TIME = CAN CLAIM", menu);
            Assert.Contains("LBL_CASINO_TIME = FREE SPIN", menu);
            Assert.Contains("dailyTaskList0/LBL_TASK_DESCRIPTION = Finish an arcade match", menu);
            Assert.Contains("dailyTaskList0/LBL_TASK_PROGRESS = PROGRESS: 0/1", menu);
            Assert.DoesNotContain("loadMainMenu", menu);

            StandIn.Player.Key("Escape");
            // Wait(1) gives the dialog time to appear after the key press before the screen is
            // read.
            Assert.Contains("ExitGameDialog = Do you want to quit the game?", Wait(1));
            Assert.DoesNotContain("ExitGameDialog", Tap("OnNo"));
            // Answering No closes the dialog outright and leaves no other dialog open.
            Assert.Null(DialogManager.CurrentDialog());
            StandIn.Player.Key("Escape");
            Wait(1);
            Tap("OnYes");
            Assert.True(StandIn.Player.HasQuit);
        }

        [Fact]
        public void ANewPlayerGetsFortyDiamondsAndTheFreeFighters()
        {
            Boot();
            Assert.True(Data.firstLaunch);
            Assert.Equal(40, Data.diamond);
            Assert.Equal(0, Data.zeni);
            Assert.Equal(new[] { "AKIRA", "BORIS" }, Data.saveData.unlockCharacter);
        }

        [Fact]
        public void ProgressSurvivesARestart()
        {
            Boot();
            Tap("OnStartGame");
            Tap("OnDifficultChange");
            Tap("OnBack");
            Tap("OnSetting");
            Tap("OnSoundChange");
            Data.AddZeni(70);
            // Adding 70 zeni and spending 30 of the starting 40 diamonds on ELENA leaves 10
            // diamonds after the restart.
            Data.UnlockNewCharacter(CurrencyType.DIAMOND, 30, "ELENA");
            DateTime lastFreeCasino = Data.saveData.lastFreeCasino = DateTime.Now.AddHours(-1);
            // The explicit save before Restart is what the assertions below read back.
            Data.SaveGameData();

            string menu = Restart();
            Assert.False(Data.firstLaunch);
            Assert.Equal(70, Data.zeni);
            Assert.Equal(10, Data.diamond);
            Assert.True(Data.IsUnlockCharacter("ELENA"));
            // A single OnDifficultChange tap from a new save reads back as NORMAL.
            Assert.Equal(GameDifficult.NORMAL, Data.saveData.gameDifficult);
            Assert.False(Data.isSoundOn);
            Assert.Equal(lastFreeCasino, Data.saveData.lastFreeCasino);
            // A free spin taken an hour ago means the menu no longer offers one.
            Assert.DoesNotContain("FREE SPIN", menu);
        }

        [Fact]
        public void ANewDayClearsTheDailyTasksAndTheSameDayKeepsThem()
        {
            Boot();
            Data.UpdateDailyMission(DailyMissionType.COMPLETE_ARCADE, 1);
            Assert.Contains("dailyTaskList0/LBL_TASK_PROGRESS = PROGRESS: 1/1", RevisitMenu());

            // With lastLogin set to yesterday, the next menu visit counts as a new day: progress
            // drops to 0/1 and lastLogin moves to today.
            Data.saveData.lastLogin = DateTime.Now.AddDays(-1);
            Assert.Contains("dailyTaskList0/LBL_TASK_PROGRESS = PROGRESS: 0/1", RevisitMenu());
            Assert.Equal(0, Data.GetDailyMission(DailyMissionType.COMPLETE_ARCADE).number);
            Assert.Equal(DateTime.Today, Data.saveData.lastLogin.Date);
        }
    }
}
