/// <summary>
/// Dialog where the OK button plays a click and closes it, and the buy button also closes it and
/// then buys game pack index 11 through the ShopManager.
/// </summary>
public class BuyPoorComboPack2Dialog : BaseDialog
{
  //==========
  // Self-declare variable
  //==========
  private int mIndex = 11;
  //==========
  // Self-declare method
  //==========

  public void OnOK()
  {
    SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
    DialogManager.Hide();
  }

  public void OnBuyIAPPack()
  {
    SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
    DialogManager.Hide();
    // The dialog is hidden before the purchase call starts.
    SingletonMono<ShopManager>.I.BuyAGamePack(mIndex);
  }
}
