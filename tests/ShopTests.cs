/*
 * Drives the shop screens through taps and clicks on a booted game, then checks both the rendered
 * screen text and the Data that each purchase changes. A fighter purchase passes a yes/no
 * confirmation and spends zeni or diamonds depending on the fighter. The in-app shop trades
 * diamonds for zeni and sends the paid packs to the store. Each test starts from Boot, so its
 * currency sums build on a new player's starting balance.
 */
using System;
using Xunit;

namespace Game.Tests
{
    public class ShopTests : GameTest
    {
        // Opening the shop unlocks the ad-priced fighters, each with a message.
        static string OpenShop()
        {
            Tap("OnShop");
            Tap("OnOK");
            // The two OK taps dismiss the messages shown on opening, and the screen after the
            // second one is what callers inspect.
            return Tap("OnOK");
        }

        [Fact]
        public void TheFighterShopSellsAFighterForZeniAfterAYes()
        {
            Boot();
            Data.AddZeni(300);
            string shop = OpenShop();
            Assert.True(Data.IsUnlockCharacter("VEGETA_SSJ1") && Data.IsUnlockCharacter("FRIEZA"));
            // Getting the ad-priced fighters costs nothing, so the zeni balance is untouched.
            Assert.Equal(300, Data.zeni);
            Assert.Contains("shopItem[0]/LBL_PRICE = x300", shop);
            Assert.Contains("shopItem[2]/LBL_PRICE = x50", shop);

            Assert.Contains("YesNoDialog/LBL_MESSAGE = Are you sure you want to buy CHEN?", Click("shopItem[0]/BTN_UNLOCK"));
            string screen = Tap("OnYes");
            Assert.Contains("You have unlocked a new warrior!!", screen);
            Assert.DoesNotContain("shopItem[0]/BTN_UNLOCK", screen);
            // 300 zeni minus the x300 price of shopItem[0] leaves 0.
            Assert.Contains("ShopView/zenie = 0", screen);
            Assert.True(Data.IsUnlockCharacter("CHEN"));
            Tap("OnOK");
            Assert.Contains("MenuView/LBL_VERSION", Tap("OnBack"));

            // Restart checks that the unlock persists across a reload.
            Restart();
            Assert.True(Data.IsUnlockCharacter("CHEN"));
        }

        [Fact]
        public void AFighterNeedsEnoughOfItsOwnCurrency()
        {
            Boot();
            Data.AddZeni(100);
            OpenShop();
            Click("shopItem[2]/BTN_UNLOCK");
            Assert.DoesNotContain("YesNoDialog", Tap("OnNo"));
            Assert.False(Data.IsUnlockCharacter("ELENA"));

            Click("shopItem[2]/BTN_UNLOCK");
            // A new player has 40 diamonds, short of the x50 price, and the 100 zeni count for
            // nothing toward this fighter.
            Assert.Contains("You don't have enough resources to unlock!!", Tap("OnYes"));
            Tap("OnOK");
            Data.AddDiamond(10);
            Click("shopItem[2]/BTN_UNLOCK");
            Tap("OnYes");
            Assert.True(Data.IsUnlockCharacter("ELENA"));
            // 40 + 10 = 50 diamonds exactly cover the price, while zeni stay at 100.
            Assert.Equal(0, Data.diamond);
            Assert.Equal(100, Data.zeni);
        }

        [Fact]
        public void TheInAppShopSellsZeniForDiamondsAndTheStoreGrantsNothing()
        {
            Boot();
            IAPShopView shop = null;
            ViewManager.SwitchView(ViewIndex.IAPShopView, () => shop = UnityEngine.Object.FindObjectOfType<IAPShopView>());
            Assert.True(shop.OBJ_STARTER_PACK.activeSelf && shop.OBJ_DOUBLE_GOLD_PACK.activeSelf && shop.OBJ_FIRSTPURCHASE[0].activeSelf);

            string screen = Tap("OnBuyZeni0");
            // OnBuyZeni0 turns the starting 40 diamonds into 100 zeni and leaves none, which is
            // why the next tier is refused.
            Assert.Contains("BuyZeniDialog/LBL_ZENI = x100", screen);
            Assert.Contains("IAPShopView/LBL_ZENIE = 100", screen);
            Assert.Equal(0, Data.diamond);
            Tap("OnOK");
            Assert.Contains("You don't have enough resources to buy!!", Tap("OnBuyZenie1"));
            Tap("OnOK");
            Assert.Equal(100, Data.zeni);

            // Packs 6 and 7 each reach the store and are refused, so nothing is recorded and the
            // starter pack stays on offer.
            Assert.Equal(2, StoreRefusals(() =>
            {
                Tap("OnBuyIAPPack", "6");
                Tap("OnBuyIAPPack", "7");
            }));
            Assert.Empty(Data.saveData.iapPurchased);
            Assert.True(shop.OBJ_STARTER_PACK.activeSelf);

            // Moving starterPackTime three days back and refreshing the view hides the starter
            // pack.
            Data.saveData.starterPackTime = DateTime.Now.AddDays(-3);
            ViewManager.RefreshView();
            Assert.False(shop.OBJ_STARTER_PACK.activeSelf);
        }
    }
}
