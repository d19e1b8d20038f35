/// <summary>
/// A dialog whose only action, OK, plays the click sound and hides it.
/// </summary>
public class DailyLoginDialog : BaseDialog
{
  //==========
  // Self-declare method
  //==========

  public void OnOK()
  {
    SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
    DialogManager.Hide();
  }
}
