/*
 * Time-limited pack dialog. On walk-in it compares the saved starterPackTime with now and hides
 * itself once 259200 seconds (72 hours) have passed. Otherwise it shows a label that counts the
 * remaining time down once a second. The buy button hides the dialog and requests pack index 10
 * from ShopManager.
 */
using UnityEngine;
using System.Collections;

public class BuyPoorComboPack1Dialog : BaseDialog
{
  //==========
  // Self-declare variable
  //==========
  public UnityEngine.UI.Text LBL_LIMIT;
  private int mIndex = 10;
  //==========
  // Self-declare method
  //==========
  public override void Setup(DialogParams dialogParams)
  {
    //nothing
  }

  public override void WalkIn()
  {
    base.WalkIn();
    if ((DateTimeHelper.GetTimeNow() - DataManager.I.saveData.starterPackTime).TotalSeconds >= 259200)
    {
      // Hide acts on the current dialog, which DialogManager has already set to this one before
      // calling WalkIn.
      DialogManager.Hide();
      LBL_LIMIT.gameObject.SetActive(false);
    }
    else
    {
      LBL_LIMIT.gameObject.SetActive(true);
      StartCoroutine(CRLimitCountdown());
    }
  }

  private IEnumerator CRLimitCountdown()
  {
    double remainTime = 0;
    do
    {
      // Recomputed from the clock on each pass rather than decremented, and the loop ends on the
      // first pass after the value drops below zero.
      remainTime = 259200 - (DateTimeHelper.GetTimeNow() - DataManager.I.saveData.starterPackTime).TotalSeconds;
      LBL_LIMIT.text = "Limit time: " + TimeToString((int)remainTime);
      yield return new WaitForSeconds(1);

    } while (remainTime >= 0);
    yield return null;
    LBL_LIMIT.gameObject.SetActive(false);
  }
  /// <summary>
  /// Hours are not wrapped at 24, so 259200 shows as 72:00:00 and 3725 shows as 01:02:05.
  /// </summary>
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
    SingletonMono<ShopManager>.I.BuyAGamePack(mIndex);
  }
}
