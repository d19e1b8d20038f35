/*
 * Starter-pack dialog available for 172800 seconds (48 hours) after the saved starterPackTime.
 * Walk-in hides it once that window has passed; otherwise it shows the diamond object and a
 * countdown label refreshed each second. When the countdown drops below zero, the dialog hides
 * itself. Buying hides it and requests pack index 6.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuyStarterPackDialog : BaseDialog
{
  //==========
  // Self-declare variable
  //==========
  public Text     LBL_DIAMOND;
  public Text     LBL_ZENI;
  public Image    IMG_FIGHTER;

  public GameObject DIAMOND;

  //==========
  // Self-declare method
  //==========
  private int mIndex = 6;
  public Text LBL_LIMIT;




  public BuyStarterPackDialog()
  {
  }
  public override void Setup(DialogParams dialogParams)
  {
  }

  public override void WalkIn()
  {
    base.WalkIn();
    if ((DateTimeHelper.GetTimeNow() - DataManager.I.saveData.starterPackTime).TotalSeconds >= 172800)
    {
      DialogManager.Hide();
    }
    else
    {
      DIAMOND.SetActive(true);
      this.LBL_LIMIT.gameObject.SetActive(true);
      StartCoroutine(CRLimitCountdown());
    }
  }

  private IEnumerator CRLimitCountdown()
  {
    double remainTime = 0;
    do
    {
      // Derived from the clock each second rather than counted down; for example, 3725 seconds
      // left displays as 01:02:05.
      remainTime = 172800 - (DateTimeHelper.GetTimeNow() - DataManager.I.saveData.starterPackTime).TotalSeconds;
      LBL_LIMIT.text = "Limit times: " + TimeToString((int)remainTime);
      yield return new WaitForSeconds(1);

    } while (remainTime >= 0);
    yield return null;
    // Hide() acts on whichever dialog is current, so this closes this dialog while it is on top of
    // the stack.
    DialogManager.Hide();
  }
  private string TimeToString(int time)
  {
    int seconds = time % 60;
    int minutes = (time / 60) % 60;
    int hours = time / 60 / 60;
    return string.Format("{0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds);
  }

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
