/*
 * Runs the mode-selection screen, where the player picks a game mode and cycles the difficulty.
 * The chosen mode and difficulty together select a config record, and ShowMode uses it to fill in
 * the name, rule and reward labels and to highlight the button for that mode. A difficulty change
 * is saved at once. Only OnGo copies the choice into GameManager and loads either the arcade view
 * or the versus view.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectModeView : View {
    public Text LBL_ZENI;
    public Text LBL_DIAMOND;
    public Text LBL_MODE_NAME;
    public Text LBL_REWARD;
    public Text LBL_DIFFICULT;
    public Text LBL_RULE;
    public Button[] BTN_MODES;

    /// <summary>
    /// Local selection that GameManager does not see until OnGo.
    /// </summary>
    private GameMode currentGameMode = GameMode.VERSUS;
    private GameDifficult currentDifficult;

    /// <summary>
    /// Highlight tint for the selected mode button. 241/255 red, full green and no blue gives a
    /// yellow.
    /// </summary>
    private static readonly Color sSelectedColor = new Color(241f/255f, 1, 0);
    public override void Setup(ViewParams viewParams) {

        LBL_ZENI.text = SingletonMono<DataManager>.I.zeni.ToString();
        LBL_DIAMOND.text = SingletonMono<DataManager>.I.diamond.ToString();
        currentDifficult = SingletonMono<DataManager>.I.saveData.gameDifficult;
        ShowMode();
    }

    public override bool PreWalkIn() {
        SingletonMono<UI2DManager>.I.ShowUI(UI2DManager.UI2D.ARCADE);
        return base.PreWalkIn();
    }

    public override void WalkedIn() {
        SingletonMono<AudioManager>.I.PlayMusic(MusicIndex.MAIN);
        SingletonMono<GlobalGUI>.I.loadUIView.EndLoadView();
    }

    public override void WalkedOut() {
        SingletonMono<AudioManager>.I.StopMusic();
    }

    //Select mode
    public void OnSelectMode(int mode) {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
        // The int comes from the button's click setup and is cast straight to a GameMode. This is
        // also the index into BTN_MODES that ShowMode uses.
        currentGameMode = (GameMode)mode;
        ShowMode();
    }

    void ShowMode() {
        int gameMode = (int)currentGameMode;
        int difficut = (int)currentDifficult;
        // The config table is read as blocks of four records, one block per difficulty. For
        // example, a difficulty that casts to 2 and a mode that casts to 1 give record 2*4+1 = 9.
        int index = difficut * 4 + gameMode;
        ConfigGameModeRecord record = ConfigDataManager.configGameMode.GetRecord(index);
        LBL_MODE_NAME.text = string.Format("{0} MODE", record.name);
        LBL_RULE.text = record.rule;
        LBL_DIFFICULT.text = string.Format("DIFFICULTY: {0}", currentDifficult.ToString());
        // Survival hides its reward, because the payout depends on how the run goes.
        if (currentGameMode == GameMode.SURVIVAL) {
            LBL_REWARD.text = "x???";
        } else {
            LBL_REWARD.text = string.Format("x {0}", record.reward);
        }
        // Every button is reset to white first, so only one button keeps the highlight.
        for (int i = 0; i < BTN_MODES.Length; i++) {
            BTN_MODES[i].image.color = Color.white;
        }

        // BTN_MODES must be ordered by the integer values of GameMode.
        BTN_MODES[(int)currentGameMode].image.color = sSelectedColor;
    }

    public void OnDifficultChange() {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
        // The difficulty cycles EASY, NORMAL, HARD and back to EASY. Any other value also goes to
        // EASY.
        if (currentDifficult == GameDifficult.EASY) {
            currentDifficult = GameDifficult.NORMAL;
        } else if (currentDifficult == GameDifficult.NORMAL) {
            currentDifficult = GameDifficult.HARD;
        } else {
            currentDifficult = GameDifficult.EASY;
        }
        SingletonMono<DataManager>.I.saveData.gameDifficult = currentDifficult;
        SingletonMono<DataManager>.I.SaveGameData();
        ShowMode();
    }

    //Select Fighter and Begin
    public void OnGo() {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        SingletonMono<GameManager>.I.gameMode = currentGameMode;
        SingletonMono<GameManager>.I.gameDifficult = currentDifficult;
        // Arcade and survival share the arcade view. Every other mode goes to the versus view.
        if (currentGameMode == GameMode.ARCADE || currentGameMode == GameMode.SURVIVAL) {
            SingletonMono<GlobalGUI>.I.loadUIView.StartLoadView(() => {
                ViewManager.SwitchView(ViewIndex.ArcadeView);
            });
        } else {
            SingletonMono<GlobalGUI>.I.loadUIView.StartLoadView(() => {
                ViewManager.SwitchView(ViewIndex.VersusView);
            });
        }
    }

    public void OnBack() {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
        SingletonMono<GlobalGUI>.I.loadUIView.StartLoadView(() => {
            ViewManager.BackEmptyWithView(ViewIndex.MenuView);
        });
    }
}
