/*
 * Shop screen showing the Zeni and diamond balances, in-app purchase packs and diamond-to-Zeni
 * trades. Refresh decides which packs are offered from the purchase counts and timers in the save
 * data, and it runs both on Setup and on entry. Zeni trades spend diamonds in place and refresh
 * the view, while pack purchases are passed to ShopManager by index.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAPShopView : View
{
    public GameObject OBJ_STARTER_PACK;
    public GameObject OBJ_DOUBLE_GOLD_PACK;
    public Text LBL_ZENIE;
    public Text LBL_DIAMOND;
    public GameObject[] OBJ_FIRSTPURCHASE;
    public GameObject STARTER_PACK_DIAMOND_GROUP;

    public override void Setup(ViewParams viewParams)
    {
        Refresh();
    }

    public override bool PreWalkIn()
    {
        SingletonMono<UI2DManager>.I.ShowUI(UI2DManager.UI2D.SHOP);
        return base.PreWalkIn();
    }

    public override void WalkedIn()
    {
        SingletonMono<AudioManager>.I.PlayMusic(MusicIndex.ARCADE);
        SingletonMono<GlobalGUI>.I.loadUIView.EndLoadView();
        Refresh();
    }

    public override void WalkedOut()
    {
        SingletonMono<AudioManager>.I.StopMusic();
    }

    public override void Refresh()
    {
        LBL_ZENIE.text = SingletonMono<DataManager>.I.zeni.ToString(); 
        LBL_DIAMOND.text = SingletonMono<DataManager>.I.diamond.ToString();

        // The starter pack is hidden once bought or when two days have passed since
        // starterPackTime; otherwise it is shown.
        if (SingletonMono<DataManager>.I.saveData.iapPurchased.ContainsKey("com.dragon.starterpack") &&
            SingletonMono<DataManager>.I.saveData.iapPurchased["com.dragon.starterpack"] > 0)
            OBJ_STARTER_PACK.SetActive(false);
        else if ((DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.starterPackTime).TotalSeconds >= DateTimeHelper.SECOND_OF_2_DAY) OBJ_STARTER_PACK.SetActive(false);
        else OBJ_STARTER_PACK.SetActive(true);

        // The double gold pack is offered until its purchase count is positive.
        if (SingletonMono<DataManager>.I.saveData.iapPurchased.ContainsKey("com.dragon.goldbuff") &&
            SingletonMono<DataManager>.I.saveData.iapPurchased["com.dragon.goldbuff"] > 0)
            OBJ_DOUBLE_GOLD_PACK.SetActive(false);
        else OBJ_DOUBLE_GOLD_PACK.SetActive(true);

        // Every first-purchase badge follows the single hasFirstPurchaseBonus flag.
        for (int i = 0; i < OBJ_FIRSTPURCHASE.Length; i++)
        {
            OBJ_FIRSTPURCHASE[i].SetActive(SingletonMono<DataManager>.I.hasFirstPurchaseBonus);
        }
    }    

    public void OnBuyAds()
    {
    }

    public void OnBuyZeni0()
    {
        // 40 diamonds buy 100 Zeni (2.5 each), while the larger trade buys 600 for 200 (3 each).
        OnBuyZeniResult(40, 100);
    }

    public void OnBuyZenie1()
    {
        OnBuyZeniResult(200, 600);
    }

    public void OnBuyIAPPack(int index)
    {
        SingletonMono<ShopManager>.I.BuyAGamePack(index);
    }

    void OnBuyZeniResult(int diamondPrice, int zenieReward)
    {
        // Without enough diamonds, a message shows and nothing changes. Otherwise the diamonds are
        // spent before the Zeni is added, then the view refreshes and a dialog reports the amount.
        if (SingletonMono<DataManager>.I.diamond < diamondPrice)
        {
            MessageDialogParams param = new MessageDialogParams();
            param.msg = "You don't have enough resources to buy!!";
            DialogManager.Show(DialogIndex.MessageDialog, param);
            return;
        }
        SingletonMono<DataManager>.I.SpendDiamond(diamondPrice);
        SingletonMono<DataManager>.I.AddZeni(zenieReward);
        ViewManager.RefreshView();
        BuyZeniDialogParams bparam = new BuyZeniDialogParams();
        bparam.zeni = zenieReward;
        DialogManager.Show(DialogIndex.BuyZeniDialog, bparam);
    }

    public void OnBack()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
        // Returns to the previous view from the loading screen's start callback.
        SingletonMono<GlobalGUI>.I.loadUIView.StartLoadView(() =>
            {
                ViewManager.SwitchPrevious();
            });
    }
}
