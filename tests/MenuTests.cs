/*
 * Drives the main menu and its dialogs through GameTest's helpers. Each test boots a fresh world,
 * taps handlers by name or clicks objects by path, and reads the screen each tap returns one
 * second later. On that screen, labels print as "path = text", tracked events as "[log]" lines and
 * buttons as "[button]" lines. Some tests set clocks, currency or purchases straight in
 * Data.saveData, then revisit the menu so it shows the change. Amounts are checked from a new
 * install's 40 diamonds and 0 zeni.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MenuTests : GameTest
    {
        [Fact]
        public void DailyLoginShowsItsDialogOnceADay()
        {
            Boot();
            string screen = Tap("OnDailyLoginReward");
            Assert.Contains("DailyLoginDialog", screen);
            // Only the hh:mm:ss shape of the countdown is checked, since its value depends on the
            // clock.
            Assert.Matches(@"LBL_DAILY_LOGIN_TIME = \d\d:\d\d:\d\d", screen);
            Tap("OnOK");
            // A second tap on the same day opens nothing, and dayLogin holds the day of the month
            // the reward was taken.
            Assert.DoesNotContain("DailyLoginDialog", Tap("OnDailyLoginReward"));
            Assert.Equal(DateTime.Now.Day, Data.saveData.dayLogin);
        }

        [Fact]
        public void AFinishedDailyTaskIsClaimedOnce()
        {
            Boot();
            // Each OnDailyMission tap slides the panel between x = -210 and x = 210, read from its
            // RectTransform.
            RectTransform panel = UnityEngine.Object.FindObjectOfType<DailyTaskPanel>().GetComponent<RectTransform>();
            Tap("OnDailyMission");
            Assert.Equal(-210f, panel.anchoredPosition.x);
            Tap("OnDailyMission");
            Assert.Equal(210f, panel.anchoredPosition.x);

            // One arcade completion finishes task 0, but the menu shows 1/1 and logs the quest
            // only after RevisitMenu.
            Data.UpdateDailyMission(DailyMissionType.COMPLETE_ARCADE, 1);
            string screen = RevisitMenu();
            Assert.Contains("dailyTaskList0/LBL_TASK_PROGRESS = PROGRESS: 1/1", screen);
            Assert.Contains("[log] FB event COMPLETE_DAILY_QUEST quest_id=1", screen);
            Assert.Contains("[button] ViewManager/MenuView/OBJ_DAILY_TASK_PANEL/dailyTaskList1/BTN_CLAIM (not interactable)", screen);

            // Task 1 is unfinished, so clicking its claim button changes nothing and diamonds stay
            // at 40.
            Click("dailyTaskList1/BTN_CLAIM");
            Assert.Equal(40, Data.diamond);
            // Claiming task 0 gives 50 zeni, marks it CLAIMED and raises daily mission 5's count
            // to 1; a second claim changes neither.
            screen = Click("dailyTaskList0/BTN_CLAIM");
            Assert.Contains("dailyTaskList0/LBL_CLAIM = CLAIMED", screen);
            Assert.Equal(50, Data.zeni);
            Assert.Equal(1, Data.GetDailyMission(5).number);
            Click("dailyTaskList0/BTN_CLAIM");
            Assert.Equal(50, Data.zeni);
            Assert.Equal(1, Data.GetDailyMission(5).number);
        }

        [Fact]
        public void AFreeSpinGivesItsRewardAndIsTracked()
        {
            Boot();
            Assert.Contains("CasinoView/FreeText = FREE", Tap("OnCasino"));
            Tap("FreeSpin");
            string screen = Wait(7);
            Assert.Contains("[log] FB event CASINO currency=FreeSpin", screen);
            // The prize is random, so whichever form was printed is parsed and checked against its
            // store: zeni counted from 0, diamonds added to 40, or the named fighter unlocked.
            Match won = Regex.Match(screen, @"You get (\d+) (Zeni|Diamond)|You unlock (\w+)");
            Assert.True(won.Success, screen);
            if (won.Groups[2].Value == "Zeni") Assert.Equal(int.Parse(won.Groups[1].Value), Data.zeni);
            else if (won.Groups[2].Value == "Diamond") Assert.Equal(40 + int.Parse(won.Groups[1].Value), Data.diamond);
            else Assert.True(Data.IsUnlockCharacter(won.Groups[3].Value));
            // The next free spin is just under or at six hours away, so the hours read 05 or 06.
            Assert.Matches(@"CasinoView/FreeText = 0[56]:\d\d:\d\d", screen);

            // A casino made again in the same process meets the reward table the first one built.
            Player.Reset();
            Boot();
            Assert.Contains("CasinoView/FreeText = FREE", Tap("OnCasino"));
        }

        [Fact]
        public void TheFreeSpinComesEverySixHoursAndASpinCostsTenDiamonds()
        {
            Boot();
            // 5.9 hours is short of the six-hour wait, so FreeSpin starts nothing and no CASINO
            // event is logged; at six hours it spins.
            Data.saveData.lastFreeCasino = DateTime.Now.AddHours(-5.9);
            Tap("OnCasino");
            Tap("FreeSpin");
            Assert.DoesNotContain("CASINO", Wait(7));

            Data.saveData.lastFreeCasino = DateTime.Now.AddHours(-6);
            Tap("FreeSpin");
            Assert.Contains("currency=FreeSpin", Wait(7));
            Tap("OnOK");

            // A paid spin costs 10 diamonds: 15 leaves 5, while 9 is refused with a message and
            // stays 9.
            Data.saveData.diamond = 15;
            Tap("BuySpin");
            Assert.Equal(5, Data.diamond);
            Assert.Contains("currency=DiamondSpin", Wait(7));
            Tap("OnOK");
            Data.saveData.diamond = 9;
            Assert.Contains("You don't have enough resources to spin!!", Tap("BuySpin"));
            Assert.Equal(9, Data.diamond);
        }

        [Fact]
        public void SettingsTurnSoundAndMusicOffAndCreditsReturnToThem()
        {
            Boot();
            Assert.Contains("SettingView/LBL_SOUND = ON", Tap("OnSetting"));
            Assert.Contains("SettingView/LBL_SOUND = OFF", Tap("OnSoundChange"));
            Wait(1);
            string screen = Tap("OnMusicChange");
            Assert.Contains("SettingView/LBL_MUSIC = OFF", screen);
            Assert.DoesNotContain("= click", screen);
            Assert.Contains("CreditView = CREDITS", Tap("OnCredit"));
            Assert.Contains("SettingView/LBL_MUSIC = OFF", Tap("OnClose"));
            screen = Tap("OnClose");
            // Music stays off through the credits and back to the menu, where nothing plays and
            // MusicOn is saved as 0.
            Assert.Contains("MenuView/LBL_VERSION", screen);
            Assert.DoesNotContain("[playing]", screen);
            Assert.Equal(0, PlayerPrefs.GetInt("MusicOn", 1));
        }

        [Fact]
        public void TheTutorialStepsWrapAround()
        {
            Boot();
            Assert.Contains("tutorialStep0 = Step 1", Tap("OnHowToPlay"));
            // The three steps wrap both ways: back from step 1 is step 3, and forward from step 3
            // is step 1.
            Assert.Contains("tutorialStep2 = Step 3", Tap("OnPre"));
            Assert.Contains("tutorialStep0 = Step 1", Tap("OnNext"));
            string screen = Tap("OnNext");
            Assert.Contains("tutorialStep1 = Step 2", screen);
            Assert.DoesNotContain("tutorialStep0", screen);
            Assert.Contains("MenuView/LBL_VERSION", Tap("OnBack"));
        }

        [Fact]
        public void TheStarterPackOfferStaysOpenAndTheStoreAnswersUnpaid()
        {
            Boot();
            Assert.DoesNotContain("BuyStarterPackDialog", Wait(2));
            RevisitMenu();
            string screen = Wait(3);
            Assert.Contains("BuyStarterPackDialog = STARTER PACK", screen);
            Assert.Contains("BuyStarterPackDialog/LBL_LIMIT = Limit times: 47:5", screen);

            // The store answers each purchase with a failure. Buying closes the dialog; reopening
            // it and buying again makes two refusals, and nothing is recorded as bought or paid
            // out.
            int refusals = StoreRefusals(() =>
            {
                Assert.DoesNotContain("BuyStarterPackDialog", Tap("OnBuyIAPPack"));
                Tap("OnStarterPack");
                Tap("OnBuyIAPPack");
            });
            Assert.Equal(2, refusals);
            Assert.Empty(Data.saveData.iapPurchased);
            Assert.Equal(40, Data.diamond);
            Tap("OnStarterPack");
            Assert.DoesNotContain("BuyStarterPackDialog", Tap("OnOK"));
        }

        [Fact]
        public void TheOffersFollowTheirTimeWindows()
        {
            Boot();
            // Hours set how long ago the starter pack was offered. Purchase marks are never
            // cleared, so by the last case the starter pack and combo pack 1 both count as bought.
            var cases = new List<(double hours, string bought, string offer)>
            {
                (49, null, "BuyPoorComboPack1Dialog/LBL_LIMIT = Limit time: 22:"),
                (73, null, "BuyPoorComboPack2Dialog = SMALL COMBO PACK 2"),
                (1, ShopManager.AGame_StarterPack_1, "BuyComboPack1Dialog = COMBO PACK 1"),
                (1, ShopManager.AGame_ComboPack_1, "BuyComboPack2Dialog = COMBO PACK 2"),
            };
            foreach (var (hours, bought, offer) in cases)
            {
                Data.saveData.starterPackTime = DateTime.Now.AddHours(-hours);
                if (bought != null) Data.saveData.iapPurchased[bought] = 1;
                RevisitMenu();
                // After the offer is checked, dialogs are closed with OK until none answers, so
                // each case starts from the bare menu.
                Assert.Contains(offer, Wait(1));
                while (Player.Tap("OnOK")) Wait(1);
            }
        }
    }
}
