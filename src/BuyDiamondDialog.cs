/*
 * Shows a diamond count taken from its params and closes on OK.
 */
using UnityEngine.UI;

public class BuyDiamondDialog : BaseDialog
{


  //==========
  // Self-declare variable
  //==========
  public Text               LBL_DIAMOND;

  //==========
  // Self-declare method
  //==========

  public override void Setup(DialogParams dialogParams) 
    {
        // Setup needs BuyDiamondDialogParams: null or another type makes the as-cast null, and the
        // next line throws; diamond 50 shows as x50.
        BuyDiamondDialogParams dialogParam = (dialogParams as BuyDiamondDialogParams);
        this.LBL_DIAMOND.text  = string.Format("x{0}", dialogParam.diamond);

    }

  public void OnOK()
  {
    SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
    DialogManager.Hide();
  }
}
