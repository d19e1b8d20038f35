/*
 * Runs the two-player fighter and stage selection before a versus match. Setup wires the roster
 * slots to the fighter config, and WalkedIn resets the picks so player 1 chooses first and player
 * 2 after. OnChooseFighter writes to GameManager's player or npc depending on p1Choose, and it
 * moves the single highlight. The done and back buttons switch between the two phases. The stage
 * button cycles the map index stored in GameManager, and the second done button starts the match.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class VersusView : View {
    public Text TitleText;
    public Text LBL_ZENIE;
    public Text LBL_DIAMOND;
    public Transform fighterListContent;
    public GameObject characterItem;
    /// <summary>
    /// True while player 1 is picking, false during player 2's turn. OnChooseFighter uses it to
    /// decide which side a pick goes to.
    /// </summary>
    bool p1Choose;
    /// <summary>
    /// The slot that is highlighted now, which is unhighlighted on the next pick.
    /// </summary>
    int currentIndex;
    public Image P1Image;
    public Image P2Image;
    public Text stageName;
    public GameObject P1DoneBtn;
    public GameObject P2DoneBtn;

    public CharacterItem[] fighterList;

    public override void Setup(ViewParams viewParams) {
        TitleText.text = SingletonMono<GameManager>.I.gameMode.ToString();
        LBL_ZENIE.text = SingletonMono<DataManager>.I.zeni.ToString();
        LBL_DIAMOND.text = SingletonMono<DataManager>.I.diamond.ToString();
        CheckUnlockData();
    }

    public override void WalkedIn() {
        SingletonMono<AudioManager>.I.PlayMusic(MusicIndex.VERUS);
        ResetData();
        SingletonMono<GlobalGUI>.I.loadUIView.EndLoadView();
    }

	void ResetData() {
        SingletonMono<GameManager>.I.map = 0;
        // The map is reset on every entry, both in GameManager and in the local counter that
        // OnChangeStage advances.
        currentMap = 0;
        stageName.text = ConfigDataManager.configBattleMap.records[0].name;
        p1Choose = false;
        // Player 2 is set first to a default that differs from player 1's last pick: 1 if the last
        // pick was 0, else 0. Setting player 1 afterwards leaves the highlight on player 1's slot.
        OnChooseFighter(SingletonMono<DataManager>.I.saveData.lastHeroChoose == 0 ? 1: 0);
        p1Choose = true;
        OnChooseFighter(SingletonMono<DataManager>.I.saveData.lastHeroChoose);
        P1DoneBtn.SetActive(true);
        P2DoneBtn.SetActive(false);
    }

    void CheckUnlockData() {
        List<ConfigFighterRecord> fightersRecord = ConfigDataManager.configFighter.records;
        int fighterCount = fighterList.Length;
        for (int i = 0; i < fighterCount; i++) {
            int fighterIndex = i;
            CharacterItem fighterItem = fighterList[i];
            // Clicks on pixels with alpha below 0.1 are ignored, so only the visible shape of a
            // slot responds.
            fighterItem.BTN_CHOOSE.image.alphaHitTestMinimumThreshold = 0.1f;
            // Setup may run again on a later visit, so old listeners are cleared before the new
            // ones are added.
            fighterItem.BTN_CHOOSE.onClick.RemoveAllListeners();
            fighterItem.SetChoosed(false);
            // Slots beyond the number of fighter records are blacked out, grayed and made
            // unclickable.
            if (ConfigDataManager.configFighter.records.Count <= i) {
                fighterItem.IMG_AVATAR.color = Color.black;
                fighterItem.IMG_BG.material = SingletonMono<GlobalGUI>.I.GrayscaleMaterial;
                fighterItem.BTN_CHOOSE.interactable = false;
            } else {
                if (SingletonMono<DataManager>.I.IsUnlockCharacter(ConfigDataManager.configFighter.records[i].name)) {
                    fighterItem.ShowData(ConfigDataManager.configFighter.records[i].image);
                    fighterItem.BTN_CHOOSE.onClick.AddListener(() => {
                        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
                        OnChooseFighter(fighterIndex);
                    });
                } else {
                    // Locked fighters show their image in a locked state, and a click offers a
                    // jump to the shop instead of picking them.
                    fighterItem.ShowData(ConfigDataManager.configFighter.records[i].image, false);
                    fighterItem.BTN_CHOOSE.onClick.AddListener(() => {
                        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
                        DialogManager.Show(DialogIndex.MessageWithOptionDialog, new MessageWithOptionDialogParams() {
                            option = "Shop",
                            OnOptionButton = () => {
                                SingletonMono<GlobalGUI>.I.loadUIView.StartLoadView(() => {
                                    ViewManager.SwitchView(ViewIndex.ShopView);
                                });
                            },
                            msg = "This warrior hasn't unlocked!!"
                        });
                    });
                }
            }
        }
    }

    /// <summary>
    /// chooseIndex must be valid for both the config records and fighterList.
    /// </summary>
    void OnChooseFighter(int chooseIndex) {
        ConfigFighterRecord fighter = ConfigDataManager.configFighter.records[chooseIndex];
        if (p1Choose) {
            SingletonMono<GameManager>.I.player = chooseIndex;
            P1Image.sprite = Resources.Load<Sprite>(string.Format("UI/Intro/{0}", fighter.image));
            // Only player 1's pick is remembered in save data, as the default for the next visit.
            SingletonMono<DataManager>.I.saveData.lastHeroChoose = chooseIndex;
        } else {
            SingletonMono<GameManager>.I.npc = chooseIndex;
            P2Image.sprite = Resources.Load<Sprite>(string.Format("UI/Intro/{0}", fighter.image));
        }
        fighterList[currentIndex].SetChoosed(false);
        fighterList[chooseIndex].SetChoosed(true);
        currentIndex = chooseIndex;
    }

    public void OnP1ChooseDone() {
		P1DoneBtn.SetActive (false);
		P2DoneBtn.SetActive (true);
        p1Choose = false;
        // The highlight moves to player 2's current pick as their turn starts.
        OnChooseFighter(SingletonMono<GameManager>.I.npc);
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
    }

    public void OnP2ChooseDone() {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
        SingletonMono<GameManager>.I.OnPlay();
    }

    int currentMap;
    public void OnChangeStage() {
        currentMap++;
        // Wraps to the first map after the last.
        if (currentMap >= ConfigDataManager.configBattleMap.records.Count) {
            currentMap = 0;
        }
        SingletonMono<GameManager>.I.map = currentMap;
        ConfigBattleMapRecord map = ConfigDataManager.configBattleMap.records[currentMap];
        stageName.text = map.name;
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
    }

    //Select Back
    public void OnBack() {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
        // During player 1's turn, back leaves for mode selection. During player 2's turn, it
        // returns to player 1's pick and restores their highlight.
        if (p1Choose) {
            SingletonMono<GlobalGUI>.I.loadUIView.StartLoadView(() => {
                ViewManager.SwitchView(ViewIndex.SelectModeView);
            });
        } else {
            P1DoneBtn.SetActive(true);
            P2DoneBtn.SetActive(false);
            p1Choose = true;
            OnChooseFighter(SingletonMono<GameManager>.I.player);
        }
    }

    public override bool PreWalkIn() {
        SingletonMono<UI2DManager>.I.ShowUI(UI2DManager.UI2D.ARCADE);
        return base.PreWalkIn();
    }

    public override void WalkedOut() {
        SingletonMono<AudioManager>.I.StopMusic();
    }
}
