/*
 * Shows the amount of zeni bought as "x" plus the number (zeni 500 shows "x500"). OK plays the
 * click sound and hides the dialog.
 */
using UnityEngine.UI;

public class BuyZeniDialog : BaseDialog
{
  //==========
  // Self-declare variable
  //==========
  public Text               LBL_ZENI;

  //==========
  // Self-declare method
  //==========

  public override void Setup(DialogParams dialogParams)
  {
    // Any params of another type become null here, and the next line then throws.
    BuyZeniDialogParams dialogParam = (dialogParams as BuyZeniDialogParams);
    this.LBL_ZENI.text = string.Format("x{0}", dialogParam.zeni);
  }

  public void OnOK()
  {
    SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
    DialogManager.Hide();
  }
}
