/*
 * Yes quits the application after the click sound; No plays the back sound and only hides the
 * dialog.
 */
using UnityEngine;

public class ExitGameDialog : BaseDialog
{
  //==========
  // Self-declare method
  //==========

  public void OnYes()
  {
    SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
    Application.Quit();
  }

  public void OnNo()
  {
    SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
    DialogManager.Hide();
  }
}
