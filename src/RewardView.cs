/*
 * Builds the end-of-match result screen and handles the buttons on it. Setup reads the outcome
 * from GameManager, works out the zeni reward and bonus, and shows either the claim path or the
 * defeat path with main-menu and reborn buttons. It also counts one daily-mission completion for
 * the mode played. Setup stores the reward and bonus in fields, and OnClaim reads them later, so
 * Setup must run before a claim. The other handlers play a click and hand control back to
 * GameManager and InGameManager to leave, replay or revive.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardView :View {
    public Text LBL_TITLE;
    public Text LBL_ZENIE;
    public Text LBL_DIAMOND;
    public Text LBL_REWARD;
    public Text LBL_BONUS;
    public GameObject BTN_CLAIM;
    public GameObject BTN_MAIN_MENU;
    public GameObject BTN_REBORN;
    public GameObject BTN_REBORN_DIAMOND;

    /// <summary>
    /// Values computed by Setup and paid out by OnClaim as one sum.
    /// </summary>
    private int reward;
    private int bonus;
    private int RewardViewForceShowAds = 2;

    private int LastAdsOffset = 1;

    void OnDisable() {
    }

    void OnEnable() {
    }

    public override void Setup(ViewParams viewParams) {
        SingletonMono<InGameGUI>.I.HideAll();

        LBL_ZENIE.text = SingletonMono<DataManager>.I.zeni.ToString();
        LBL_DIAMOND.text = SingletonMono<DataManager>.I.diamond.ToString();

        if (SingletonMono<GameManager>.I.isWin) {
            //Win
            LBL_TITLE.text = "YOU WIN";
            // A perfect win adds a flat bonus of 5 on top of the GameManager reward.
            if (SingletonMono<GameManager>.I.isPrefectWin)
                bonus = 5;
            else
                bonus = 0;

            reward = SingletonMono<GameManager>.I.GetZenieReward();
            // The gold buff doubles both parts. For example, a reward of 10 with a perfect win
            // becomes 20 plus a bonus of 10.
            if (SingletonMono<DataManager>.I.saveData.buffgold) {
                bonus *= 2;
                reward *= 2;
            }
            LBL_REWARD.text = string.Format("x{0}", reward);
            LBL_BONUS.text = string.Format("x{0}", bonus);

            BTN_MAIN_MENU.SetActive(false);
            BTN_REBORN.SetActive(false);
            BTN_REBORN_DIAMOND.SetActive(false);
            BTN_CLAIM.SetActive(true);
        } else {
            // On a loss the bonus comes from GameManager's running total rather than a fixed
            // value, and it gets the same gold-buff doubling.
            bonus = SingletonMono<GameManager>.I.totalBonus;
            reward = SingletonMono<GameManager>.I.GetZenieReward();
            if (SingletonMono<DataManager>.I.saveData.buffgold) {
                bonus *= 2;
				reward *= 2;
            }
            // A survival run that earned anything is shown as a result that can be claimed. Every
            // other loss, including a survival run with zero reward, falls to the defeat branch.
            if (SingletonMono<GameManager>.I.gameMode == GameMode.SURVIVAL && reward != 0) {
                LBL_TITLE.text = "RESULT";
                LBL_REWARD.text = string.Format("x{0}", reward);
                LBL_BONUS.text = string.Format("x{0}", bonus);
                BTN_CLAIM.SetActive(true);
                BTN_MAIN_MENU.SetActive(false);
                BTN_REBORN.SetActive(false);
                BTN_REBORN_DIAMOND.SetActive(false);
            } else {
                LBL_TITLE.text = "DEFEAT";
                // The defeat labels show zero, but the reward and bonus fields keep their computed
                // values. The claim button is hidden, so OnClaim cannot pay them out.
                LBL_REWARD.text = "x0";
                LBL_BONUS.text = "x0";
                BTN_CLAIM.SetActive(false);
                BTN_MAIN_MENU.SetActive(true);
                // Both reborn buttons appear only while the reborn count is below InGameManager's
                // limit.
                if (SingletonMono<InGameManager>.I.RebornCounter < InGameManager.sMaxReborn) {
                    BTN_REBORN_DIAMOND.SetActive(true);
                    BTN_REBORN.SetActive(true);
                } else {
                    BTN_REBORN_DIAMOND.SetActive(false);
                    BTN_REBORN.SetActive(false);
                }
            }
        }
        //Update Mission
        if (SingletonMono<GameManager>.I.gameMode == GameMode.ARCADE) {
            SingletonMono<DataManager>.I.UpdateDailyMission(DailyMissionType.COMPLETE_ARCADE, 1);
        } else if (SingletonMono<GameManager>.I.gameMode == GameMode.VERSUS) {
            SingletonMono<DataManager>.I.UpdateDailyMission(DailyMissionType.COMPLETE_VERSUS, 1);
        } else if (SingletonMono<GameManager>.I.gameMode == GameMode.SURVIVAL) {
            SingletonMono<DataManager>.I.UpdateDailyMission(DailyMissionType.COMPLETE_SURVIVAL, 1);
        }
        OnAdsRefresh(false);
    }

    public override void WalkedIn() {
        base.WalkedIn();
    }

    public void OnClaim() {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
		// Pays out the total. For example, a reward of 20 plus a bonus of 10 adds 30 zeni.
		int gold = reward+bonus;
        SingletonMono<DataManager>.I.AddZeni(gold); 
        SingletonMono<GameManager>.I.ClearToMenu();
        SingletonMono<InGameManager>.I.ChangeScene();
    }

    public void OnClaimAds() {
        if (SingletonMono<DataManager>.I.saveData.rewardVideoView >= 10) {
            DialogManager.Show(DialogIndex.MessageDialog, new MessageDialogParams() {
                msg = "Ads not available! Please come back later!"
            });
            return;
        }
    }

    void OnAdsRefresh(bool result) {
        bool available = false;
        BTN_REBORN.GetComponent<Button>().image.material = available ? null : SingletonMono<GlobalGUI>.I.GrayscaleMaterial;
    }

    //Reborn Diamond X5
    public void OnRebornDiamond() {
        // A diamond reborn costs 5. With fewer than 5 diamonds, a message is shown and nothing is
        // spent.
        if (SingletonMono<DataManager>.I.diamond < 5) {
            DialogManager.Show(DialogIndex.MessageDialog, new MessageDialogParams() {
                msg = "Don't have enought diamond!!"
            });
            return;
        }

        SingletonMono<DataManager>.I.SpendDiamond(5);
        // The diamonds are spent first. The view then switches to EmptyView so the result screen
        // is gone before InGameManager revives the player.
        ViewManager.SwitchView(ViewIndex.EmptyView);
        SingletonMono<InGameManager>.I.Reborn();
    }

    //Reborn 
    public void OnReborn() {
    }
    //Back main menu
    public void OnMainMenu() {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        SingletonMono<GameManager>.I.ClearToMenu();
        SingletonMono<InGameManager>.I.ChangeScene();
    }

    //Replay the mode
    public void OnReplay() {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);

        // Versus mode has its own reset. Every other mode restarts through ResetNewMatch before
        // the scene change.
        if (SingletonMono<GameManager>.I.gameMode == GameMode.VERSUS) {
            SingletonMono<GameManager>.I.ResetVersusMatch();
        } else {
            SingletonMono<GameManager>.I.ResetNewMatch();
        }
        SingletonMono<InGameManager>.I.ChangeScene();
    }
}
