/*
 * OK plays the click sound and closes the current dialog; buy does the same, then passes pack
 * index 9 to ShopManager.BuyAGamePack.
 */
using UnityEngine;

public class BuyComboPack2Dialog : BaseDialog
{
  //==========
  // Self-declare variable
  //==========
  private int mIndex = 9;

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
    ShopManager.I.BuyAGamePack(mIndex);
  }
}
