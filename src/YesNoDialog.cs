/*
 * Asks a yes-or-no question taken from YesNoDialogParams.msg. Setup keeps the params in mParams,
 * so Yes and No, after the click or back sound, can hand their callback to
 * DialogManager.HideAndRun.
 */
using UnityEngine.UI;

public class YesNoDialog : BaseDialog
{
  //==========
  // Self-declare variable
  //==========
  public Text               LBL_MESSAGE;
  private YesNoDialogParams mParams;

  //==========
  // Self-declare method
  //==========

  public override void Setup(DialogParams dialogParams)
  {
    mParams = (dialogParams as YesNoDialogParams);
    this.LBL_MESSAGE.text = mParams.msg;
  }

  public void OnYes()
  {
    SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
    DialogManager.HideAndRun(this, mParams.OnYesOption);
  }

  public void OnNo()
  {
    SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
    DialogManager.HideAndRun(this, mParams.OnNoOption);
  }
}
