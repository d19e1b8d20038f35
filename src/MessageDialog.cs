/*
 * Shows the text of MessageDialogParams.msg with a single OK button, which plays the click sound
 * and hides the dialog.
 */
using UnityEngine.UI;

public class MessageDialog : BaseDialog
{
  //==========
  // Self-declare variable
  //==========
  public Text               LBL_MESSAGE;

  //==========
  // Self-declare method
  //==========

  public override void Setup(DialogParams dialogParams)
  {
    // Params of another type give null here.
    MessageDialogParams dialogParam = (dialogParams as MessageDialogParams);
    this.LBL_MESSAGE.text = dialogParam.msg;
  }

  public void OnOK()
  {
    SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
    DialogManager.Hide();
  }
}
