/*
 * Shows a message with two buttons whose labels and actions come from
 * MessageWithOptionDialogParams. Setup must run before either button is used, since both read the
 * callbacks kept in mParams and pass one to DialogManager.HideAndRun after their sound.
 */
using UnityEngine.UI;

public class MessageWithOptionDialog : BaseDialog
{
  //==========
  // Self-declare variable
  //==========
  public Text               LBL_MESSAGE;
  public Text               LBL_OPTION;
  public Text               LBL_DEFAULT_OPTION;
  private MessageWithOptionDialogParams mParams;

  //==========
  // Self-declare method
  //==========

  public override void Setup(DialogParams dialogParams)
  {
    mParams = (dialogParams as MessageWithOptionDialogParams);
    this.LBL_MESSAGE.text = mParams.msg;
    this.LBL_OPTION.text = mParams.option;
    // When no default label is given, the back button reads "BACK".
    this.LBL_DEFAULT_OPTION.text = mParams.defaultOption ?? "BACK";
  }

  public void OnOption()
  {
    SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
    DialogManager.HideAndRun(this, mParams.OnOptionButton);
  }

  public void OnBack()
  {
    SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
    DialogManager.HideAndRun(this, mParams.OnBackButton);
  }
}
