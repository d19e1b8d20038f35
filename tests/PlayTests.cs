/*
 * Plays through mode select, fighter select and battle, starting each test from a booted menu and
 * reaching the fight through StartBattle's fixed chain of taps. Once the battle is on, tests call
 * Game and InGameGUI.I directly. EndBout stands for a finished bout: it sets isWin, calls
 * ActEndFight, raises startShowDeadOne, then waits seven seconds for the reward screen. Results
 * are read from Game's fields, Data.saveData and the printed screen, and the reward tests check
 * exact amounts for mode, difficulty, enemies beaten and buffs.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PlayTests : GameTest
    {
        static GameManager Game
        {
            get { return GameManager.I; }
        }

        // From the menu to the battle's HUD in the given mode, with the first fighters offered.
        static string StartBattle(GameMode mode)
        {
            Boot();
            Tap("OnStartGame");
            // The mode goes to OnSelectMode as its number; confirming both choices without
            // clicking a fighter keeps the ones first offered, akira and boris in versus.
            Tap("OnSelectMode", ((int)mode).ToString());
            Tap("OnGo");
            Tap("OnP1ChooseDone");
            Tap("OnP2ChooseDone");
            // By 3.2 seconds the loading panel is hidden and READY is on screen, as
            // TheBattleStartsWithBothFightersAtFullHp checks.
            return Wait(3.2f);
        }

        // What the fighters do when a bout ends.
        static string EndBout(bool isWin)
        {
            Game.isWin = isWin;
            InGameGUI.I.ActEndFight(isWin);
            InGameGUI.I.startShowDeadOne = true;
            return Wait(7);
        }

        [Fact]
        public void ModeSelectShowsEachModeKeepsTheDifficultyAndLeadsOn()
        {
            Boot();
            Assert.Contains("LBL_MODE_NAME = VERSUS MODE", Tap("OnStartGame"));
            string[] names = { "ARCADE MODE", "VERSUS MODE", "SURVIVAL MODE", "TRAINING MODE" };
            // Modes 0 to 3 are arcade, versus, survival and training, the same numbers StartBattle
            // passes from GameMode.
            for (int mode = 0; mode < 4; mode++) Assert.Contains("LBL_MODE_NAME = " + names[mode], Tap("OnSelectMode", mode.ToString()));
            // Training pays nothing, and survival's reward shows as ??? because it is not known in
            // advance.
            Assert.Contains("LBL_REWARD = x 0", Tap("OnSelectMode", "3"));
            Assert.Contains("LBL_REWARD = x???", Tap("OnSelectMode", "2"));
            Assert.Contains("LBL_RULE = Beat as many enemies as you can with one life.", Tap("OnSelectMode", "2"));
            // Each OnDifficultChange tap moves on from EASY to NORMAL to HARD and back round to
            // EASY. The choice is kept in Data.saveData, and Game takes it on OnGo.
            Assert.Contains("DIFFICULTY: NORMAL", Tap("OnDifficultChange"));
            Assert.Contains("DIFFICULTY: HARD", Tap("OnDifficultChange"));
            Assert.Equal(GameDifficult.HARD, Data.saveData.gameDifficult);

            // Survival opens ArcadeView and training opens VersusView, each under its own title.
            Assert.Contains("ArcadeView/TitleText = SURVIVAL", Tap("OnGo"));
            Assert.Equal(GameDifficult.HARD, Game.gameDifficult);
            Tap("OnBack");
            Tap("OnSelectMode", "3");
            Assert.Contains("VersusView/TitleText = TRANING", Tap("OnGo"));
            Tap("OnBack");
            Assert.Contains("DIFFICULTY: EASY", Tap("OnDifficultChange"));
            Assert.Contains("MenuView/LBL_VERSION", Tap("OnBack"));
        }

        [Fact]
        public void BothFightersArePickedAndTheEnemyIsChosen()
        {
            Boot();
            Tap("OnStartGame");
            Tap("OnSelectMode", "0");
            Tap("OnGo");
            // Clicking the second fighter picks boris for player one, and Game.player then holds
            // index 1.
            string screen = Click("fighterList1/BTN_CHOOSE");
            Assert.Contains("ArcadeView/P1Image = boris", screen);
            Tap("OnP1ChooseDone");
            // Each OnChangeStage tap moves to the next stage: DESERT after one tap, TEMPLE after
            // three.
            Assert.Contains("ArcadeView/stageName = DESERT", Tap("OnChangeStage"));
            Tap("OnChangeStage");
            Assert.Contains("ArcadeView/stageName = TEMPLE", Tap("OnChangeStage"));
            screen = Tap("OnP2ChooseDone");

            // The enemy differs from the player's fighter, and at a new install's difficulty its
            // AI level is 1 or 2.
            Assert.Equal(1, Game.player);
            Assert.NotEqual(1, Game.npc);
            Assert.Contains(Game.GetEnemyAILevel(), new[] { 1, 2 });
            Assert.Contains("PrepareFightView/p1Image = boris", screen);
            // The enemy's portrait is the image in the fighter config record at Game.npc.
            Assert.Contains("PrepareFightView/p2Image = " + ConfigDataManager.configFighter.records[Game.npc].image, screen);
        }

        [Fact]
        public void ALockedFighterIsGreyAndOffersTheShop()
        {
            Boot();
            Tap("OnStartGame");
            Tap("OnGo");
            // The fourth fighter is locked for a new install: its avatar uses GlobalGUI's
            // grayscale material, and choosing it offers the shop through OnOption.
            CharacterItem locked = Object.FindObjectOfType<VersusView>().fighterList[3];
            Assert.Same(GlobalGUI.I.GrayscaleMaterial, locked.IMG_AVATAR.material);
            Assert.Contains("MessageWithOptionDialog/LBL_MESSAGE = This warrior hasn't unlocked!!", Click("fighterList3/BTN_CHOOSE"));
            Assert.Contains("ShopView/itemListRoot", Tap("OnOption"));
        }

        [Fact]
        public void TheBattleStartsWithBothFightersAtFullHp()
        {
            string screen = StartBattle(GameMode.VERSUS);
            Assert.Equal("100%", GlobalGUI.I.loadBattle.progressTx.text);
            Assert.False(GlobalGUI.I.loadBattle.gameObject.activeSelf);
            Assert.Contains("InGameGUI/readyImg = READY", screen);
            Assert.Contains("InGameGUI/p1Hub/IMG_AVATAR = akira", screen);
            Assert.Contains("InGameGUI/p2Hub/IMG_AVATAR = boris", screen);
            Assert.Equal(1f, InGameGUI.I.p1Hub.IMG_HP.fillAmount);
            // FIGHT follows READY within another 1.5 seconds.
            Assert.Contains("InGameGUI/fightImg = FIGHT", Wait(1.5f));
        }

        [Fact]
        public void PauseStopsTimeAndExitLeadsToModeSelect()
        {
            StartBattle(GameMode.VERSUS);
            Assert.Contains("PauseView = PAUSE", Tap("OnPause"));
            // Pausing sets timeScale to 0 and hides the menu button; resuming restores both.
            Assert.Equal(0f, Time.timeScale);
            Assert.False(InGameGUI.I.menuBtn.activeSelf);
            Assert.Contains("HelpView = HOW TO FIGHT", Tap("OnHelp"));
            Assert.Contains("PauseView = PAUSE", Tap("OnClose"));
            Assert.DoesNotContain("PauseView", Tap("OnResume"));
            Assert.Equal(1f, Time.timeScale);
            Assert.True(InGameGUI.I.menuBtn.activeSelf);

            Tap("OnPause");
            // Exit from the pause screen leaves the battle for mode select, with the HUD gone.
            Tap("OnExit");
            string screen = Wait(1);
            Assert.Contains("SelectModeView/LBL_MODE_NAME", screen);
            Assert.DoesNotContain("InGameGUI", screen);
        }

        [Fact]
        public void AWonBoutIsRewardedAndClaimed()
        {
            StartBattle(GameMode.VERSUS);
            // A perfect versus win shows 50 zeni plus a bonus of 5, so claiming takes zeni from 0
            // to 55; the win also counts toward the versus daily mission.
            Game.isPrefectWin = true;
            string screen = EndBout(true);
            Assert.Contains("RewardView/LBL_TITLE = YOU WIN", screen);
            Assert.Contains("RewardView/LBL_REWARD = x50", screen);
            Assert.Contains("RewardView/LBL_BONUS = x5", screen);
            Assert.Equal(1, Data.GetDailyMission(DailyMissionType.COMPLETE_VERSUS).number);

            Tap("OnClaim");
            Assert.Equal(55, Data.zeni);
            Assert.Contains("SelectModeView/LBL_ZENI = 55", Wait(1));
        }

        [Fact]
        public void ADefeatOffersOneRebornForFiveDiamonds()
        {
            StartBattle(GameMode.ARCADE);
            EndBout(false);
            RewardView reward = Object.FindObjectOfType<RewardView>();
            Assert.Equal("DEFEAT", reward.LBL_TITLE.text);
            Assert.True(reward.BTN_REBORN_DIAMOND.activeSelf);
            // A reborn costs 5 diamonds: with 4 it is refused, and with 5 it takes all five,
            // counts one reborn and restarts the bout at READY.
            Data.saveData.diamond = 4;
            Assert.Contains("Don't have enought diamond!!", Tap("OnRebornDiamond"));
            Tap("OnOK");
            Data.saveData.diamond = 5;
            string screen = Tap("OnRebornDiamond");
            Assert.Equal(0, Data.diamond);
            Assert.Equal(1, InGameManager.I.RebornCounter);
            Assert.Contains("InGameGUI/readyImg = READY", screen);
            Assert.DoesNotContain("YOU LOSE", screen);

            // A second defeat offers only the main menu, and both defeats count toward the arcade
            // daily mission, giving 2.
            EndBout(false);
            Assert.False(reward.BTN_REBORN_DIAMOND.activeSelf);
            Assert.True(reward.BTN_MAIN_MENU.activeSelf);
            Assert.Equal(2, Data.GetDailyMission(DailyMissionType.COMPLETE_ARCADE).number);
            Tap("OnMainMenu");
            Assert.Contains("SelectModeView/LBL_MODE_NAME", Wait(1));
        }

        [Fact]
        public void AWonArcadeBoutBringsTheNextEnemyAndReplayStartsAgain()
        {
            StartBattle(GameMode.ARCADE);
            int first = Game.npc;
            // NextEnemy, then ActShowNewEnemy with startShowDeadOne raised, brings a different
            // enemy whose portrait the second hub shows.
            Game.NextEnemy();
            InGameGUI.I.ActShowNewEnemy();
            InGameGUI.I.startShowDeadOne = true;
            string screen = Wait(1.5f);
            Assert.NotEqual(first, Game.npc);
            Assert.Contains("p2Hub/IMG_AVATAR = " + ConfigDataManager.configFighter.records[Game.npc].image, screen);

            EndBout(true);
            // Replay after a won bout goes back to the prepare-fight screen, and
            // CheckEndSurvivalMode stays false in arcade.
            Tap("OnReplay");
            Assert.Contains("PrepareFightView/p1Image", Wait(1));
            Assert.False(Game.CheckEndSurvivalMode());
        }

        [Fact]
        public void SurvivalEndsAfterFourEnemiesNeverThePlayerNorABeatenOne()
        {
            StartBattle(GameMode.SURVIVAL);
            // The list met starts with the first enemy. Each of the four NextEnemy calls must
            // bring one that is neither the player nor one already met, and survival ends only
            // after the fourth.
            var met = new System.Collections.Generic.List<int> { Game.npc };
            for (int beaten = 1; beaten <= 4; beaten++)
            {
                Assert.False(Game.CheckEndSurvivalMode());
                Game.NextEnemy();
                Assert.NotEqual(Game.player, Game.npc);
                Assert.DoesNotContain(Game.npc, met);
                met.Add(Game.npc);
            }
            Assert.True(Game.CheckEndSurvivalMode());
        }

        [Fact]
        public void TheRewardFollowsModeDifficultyEnemiesBeatenAndBuffs()
        {
            StartBattle(GameMode.SURVIVAL);
            // On HARD in survival, the reward grows with enemies beaten: 0 with none, then 60, 240
            // and 480 after one, two and three. Switched to arcade with three beaten, it is 300.
            Game.gameDifficult = GameDifficult.HARD;
            Assert.Equal(0, Game.GetZenieReward());
            int[] survival = { 60, 240, 480 };
            foreach (int expected in survival)
            {
                Game.NextEnemy();
                Assert.Equal(expected, Game.GetZenieReward());
            }
            Game.gameMode = GameMode.ARCADE;
            Assert.Equal(300, Game.GetZenieReward());

            Game.gameMode = GameMode.SURVIVAL;
            // With buffgold both numbers double on the result screen: the reward 480 shows as x960
            // and the bonus 7 as x14.
            Game.totalBonus = 7;
            Data.saveData.buffgold = true;
            string screen = EndBout(false);
            Assert.Contains("RewardView/LBL_TITLE = RESULT", screen);
            Assert.Contains("RewardView/LBL_REWARD = x960", screen);
            Assert.Contains("RewardView/LBL_BONUS = x14", screen);
        }

        [Fact]
        public void TheUnlockViewShowsTheNewFighterAndLeadsToArcade()
        {
            Boot();
            // Fighter index 4 is shown as newly unlocked, and OK from that view leads to the
            // arcade screen.
            Game.npc = 4;
            ViewManager.SwitchView(ViewIndex.UnlockFighterView);
            Assert.Contains("UnlockFighterView/newFighterImage = elena", Wait(1));
            Assert.Contains("ArcadeView/TitleText", Tap("OnOK"));
        }
    }
}
