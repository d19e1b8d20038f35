/*
 * Builds and maintains the fighter shop. ShopItem is one row: it toggles between its locked and
 * unlocked objects and formats a price for zeni, diamond or ad currency. ShopView creates one row
 * for each fighter config record with a nonzero unlock price, wires a purchase confirmation for
 * paid fighters, and updates rows and balance labels after an unlock. Refresh walks the same
 * records in the same order and matches rows by position. The rows are created once and reused on
 * later visits.
 */
using Facebook.Unity;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour {
    public Sprite NormalSprite;
    public Sprite AdsSprite;
    public Button BTN_UNLOCK;
    public Image IMG_FIGHTER;
    public Text LBL_PRICE;
    public Image IMG_ZENIE;
    public Image IMG_DIAMOND;
    public GameObject OBJ_UNLOCKED;
    public GameObject OBJ_GOTOSTORE;
    [HideInInspector]
    public int fighterIndex;

    public void SetUnlocked(bool isUnlocked) {
        // Unlocked rows show only the unlocked marker. Locked rows show both the unlock button and
        // the store object.
        BTN_UNLOCK.gameObject.SetActive(!isUnlocked);
        OBJ_UNLOCKED.SetActive(isUnlocked);
        OBJ_GOTOSTORE.SetActive(!isUnlocked);
    }

    public void SetPrice(CurrencyType type, int amount) {
        IMG_ZENIE.gameObject.SetActive(type == CurrencyType.ZENIE);
        IMG_DIAMOND.gameObject.SetActive(type == CurrencyType.DIAMOND);
        // Ad prices move the label to x = 19, read as "N ads" and use the ad button sprite. Other
        // currencies read "xN" with the normal sprite.
        if (type == CurrencyType.ADS) {
            Vector3 pos = LBL_PRICE.transform.localPosition;
            pos.x = 19;
            LBL_PRICE.transform.localPosition = pos;
            LBL_PRICE.text = string.Format("{0} ads", amount);
            BTN_UNLOCK.image.sprite = AdsSprite;
        } else {
            LBL_PRICE.text = string.Format("x{0}", amount);
            BTN_UNLOCK.image.sprite = NormalSprite;
        }
    }
}

public class ShopView : View {
    public Text zenie;
    public Text diamond;
    public Transform itemListRoot;
    public GameObject shopItem;
    /// <summary>
    /// Null until InitShopItem runs, and built only once. The list holds one row for each record
    /// with a nonzero unlock_price, in config order.
    /// </summary>
    List<ShopItem> shopItemList;

    public override void Setup(ViewParams viewParams) {
        zenie.text = SingletonMono<DataManager>.I.zeni.ToString();
        diamond.text = SingletonMono<DataManager>.I.diamond.ToString();
        InitShopItem();
    }

    public override bool PreWalkIn() {
        SingletonMono<UI2DManager>.I.ShowUI(UI2DManager.UI2D.SHOP);
        Refresh();
        return base.PreWalkIn();
    }

    public override void WalkedIn()
    {
        SingletonMono<AudioManager>.I.PlayMusic(MusicIndex.ARCADE);
        SingletonMono<GlobalGUI>.I.loadUIView.EndLoadView();
    }

    public override void WalkedOut()
    {
        SingletonMono<AudioManager>.I.StopMusic();
    }
    public override void Refresh() {
        // There is nothing to update before InitShopItem has built the rows.
        if (shopItemList == null)
            return;
        List<ConfigFighterRecord> fighterDataList = ConfigDataManager.configFighter.records;
        int counter = 0;
        for (int i = 0; i < fighterDataList.Count; i++) {
            // This must use the same filter as InitShopItem, so that counter lines up with the row
            // list.
            if (fighterDataList[i].unlock_price != 0) {
                if (SingletonMono<DataManager>.I.IsUnlockCharacter(fighterDataList[i].name)) {
                    shopItemList[counter].SetUnlocked(true);
                } else {
                    // Locked ad-priced fighters show the ads still to watch. For example, an
                    // unlock_price of 5 with 2 ads watched shows "3 ads". Only two named fighters
                    // have a watch counter, and any other name subtracts 0.
                    if (fighterDataList[i].price_type == CurrencyType.ADS) {
                        int adds = 0;
                        if (fighterDataList[i].name == "VEGETA_SSJ1") {
                            adds = SingletonMono<DataManager>.I.saveData.vegetaAdsWatched;
                        } else if (fighterDataList[i].name == "FRIEZA") {
                            adds = SingletonMono<DataManager>.I.saveData.friezaAdsWatched;
                        }
                        shopItemList[counter].SetPrice(fighterDataList[i].price_type, fighterDataList[i].unlock_price - adds);
                    }
                }
                counter++;
            }
        }
    }

    void InitShopItem() {
        // Guards against duplicate rows when Setup runs on later visits.
        if (shopItemList != null)
            return;
        shopItemList = new List<ShopItem>();
        List<ConfigFighterRecord> fighterDataList = ConfigDataManager.configFighter.records;
        int itemCount = fighterDataList.Count;
        for (int i = 0; i < itemCount; i++) {
            if (fighterDataList[i].unlock_price != 0) {
                // A per-iteration copy, so each click handler keeps its own fighter index instead
                // of the shared loop variable.
                int fighterIndex = i;
                GameObject obj = Instantiate(shopItem);
                obj.transform.SetParent(itemListRoot);
                obj.transform.localScale = Vector3.one;
                ShopItem fighterItem = obj.GetComponent<ShopItem>();
                // Sprites are loaded by the record's image name under UI/Intro in Resources.
                fighterItem.IMG_FIGHTER.sprite = Resources.Load<Sprite>(string.Format("UI/Intro/{0}", fighterDataList[i].image));
                fighterItem.fighterIndex = fighterIndex;
                if (!SingletonMono<DataManager>.I.IsUnlockCharacter(fighterDataList[i].name)) {
                    // A negative price hides all three objects, so the fighter can't be bought
                    // here.
                    if (fighterDataList[i].unlock_price < 0) {
                        fighterItem.BTN_UNLOCK.gameObject.SetActive(false);
                        fighterItem.OBJ_UNLOCKED.SetActive(false);
                        fighterItem.OBJ_GOTOSTORE.SetActive(false);
                    } else if (fighterDataList[i].price_type == CurrencyType.ADS) {
                        fighterItem.BTN_UNLOCK.gameObject.SetActive(true);
                        fighterItem.OBJ_UNLOCKED.SetActive(false);
                        fighterItem.OBJ_GOTOSTORE.SetActive(false);
                        UnlockFighter(fighterIndex);
                    } else {
                        fighterItem.BTN_UNLOCK.gameObject.SetActive(true);
                        fighterItem.OBJ_UNLOCKED.SetActive(false);
                        fighterItem.OBJ_GOTOSTORE.SetActive(false);
                        // Listeners are cleared before the confirmation dialog is attached, so a
                        // row carries only this purchase handler.
                        fighterItem.BTN_UNLOCK.onClick.RemoveAllListeners();
                        fighterItem.BTN_UNLOCK.onClick.AddListener(() => {
                            SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CHOOSE);
                            DialogManager.Show(DialogIndex.YesNoDialog, new YesNoDialogParams() {
                                OnYesOption = () => {
                                    UnlockFighter(fighterIndex);
                                },
                                msg = string.Format("Are you sure you want to buy {0}?", fighterDataList[fighterIndex].name)
                            });
                        });
                        fighterItem.SetPrice(fighterDataList[i].price_type, fighterDataList[i].unlock_price);
                    }
                } else {
                    fighterItem.SetUnlocked(true);
                }
                shopItemList.Add(fighterItem);
            }
        }
    }

    void UnlockFighter(int fighterIndex) {
        ConfigFighterRecord fighterToUnlocked = ConfigDataManager.configFighter.records[fighterIndex];
        // Zeni and diamond prices need a balance at least equal to the price. The ad price type
        // passes without any balance check.
        if ((fighterToUnlocked.price_type == CurrencyType.ZENIE && SingletonMono<DataManager>.I.zeni >= fighterToUnlocked.unlock_price) ||
            (fighterToUnlocked.price_type == CurrencyType.DIAMOND && SingletonMono<DataManager>.I.diamond >= fighterToUnlocked.unlock_price) ||
            (fighterToUnlocked.price_type == CurrencyType.ADS)) {
            SingletonMono<DataManager>.I.UnlockNewCharacter(fighterToUnlocked.price_type, fighterToUnlocked.unlock_price, fighterToUnlocked.name);
            // DataManager has deducted the cost, so the balance labels are re-read.
            zenie.text = SingletonMono<DataManager>.I.zeni.ToString();
            diamond.text = SingletonMono<DataManager>.I.diamond.ToString();
            int itemCount = shopItemList.Count;
            // The row is found by fighterIndex, because row positions skip records with a zero
            // price.
            for (int j = 0; j < itemCount; j++) {
                if (shopItemList[j].fighterIndex == fighterIndex) {
                    shopItemList[j].SetUnlocked(true);
                }
            }
            DialogManager.Show(DialogIndex.MessageDialog, new MessageDialogParams() {
                msg = "You have unlocked a new warrior!!"
            });
        } else {
            DialogManager.Show(DialogIndex.MessageDialog, new MessageDialogParams() {
                msg = "You don't have enough resources to unlock!!"
            });
        }
    }

    public void OnIAP() {
        DialogManager.Show(DialogIndex.MessageDialog, new MessageDialogParams() {
            msg = "Comming soon !!!"
        });
    }

    public void OnBack() {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
        SingletonMono<GlobalGUI>.I.loadUIView.StartLoadView(() => {
            ViewManager.BackEmptyWithView(ViewIndex.MenuView);
        });
    }
}
