/*
 * Runs a prize wheel of eight slots: it builds a shared reward table, draws the wheel from it, and
 * spins it either on a free timer or for diamonds. A spin picks a weighted slot first, then tweens
 * RotateObject toward that slot's angle. When the tween completes, it logs the result and starts a
 * coroutine that grants the reward and clears the spinning flag. The static reward table and hero
 * index are shared by every instance and are rebuilt only after the fighter slot is won. The free
 * spin is gated by a six-hour interval measured from lastFreeCasino in the save data.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CasinoView : View
{
    /// <summary>
    /// One wheel slot: what it pays, how much, and its weight out of TotalChance. The slot's index
    /// in the table is also its position on the wheel.
    /// </summary>
    private class CasinoRewardConfig
    {
        public CasinoRewardType type;
        public int amount;
        /// <summary>
        /// The weights in each table shown here add up to exactly 100000, so every draw lands on a
        /// slot.
        /// </summary>
        public int chance;

        public CasinoRewardConfig(CasinoRewardType _type, int _amount, int _chance)
        {
            type = _type;
            amount = _amount;
            chance = _chance;
        }
    }

    private enum SpinType
    {
        FreeSpin,
        DiamondSpin,
        VideoSpin
    }

    /// <summary>
    /// Diamond cost of a bought spin; one Zeni slot pays back this same number.
    /// </summary>
    private const int SpinPrice = 10;
    private const int TotalChance = 100000;

    /// <summary>
    /// Setup indexes this by the integer value of CasinoRewardType, so its order must follow that
    /// enum.
    /// </summary>
    public Sprite[] RewardImageSprites;

    public Text zenie;
    public Text diamond;

    public GameObject RotateObject;
    public Image[] RewardImages;
    public Text[] RewardTexts;
    public Button FreeButton;
    public Button BuyButton;
    public Button AdsButton;

    public Text FreeText;
    public Text BuyText;
    public Text AdsText;

    /// <summary>
    /// Index into configFighter.records of the hero offered on the fighter slot, or -1 when there
    /// is none.
    /// </summary>
    private static int mHeroReward = -1;

    /// <summary>
    /// Stays true from the start of a spin until CRGetReward finishes, which blocks new spins and
    /// disables the buttons through UpdateUI.
    /// </summary>
    private bool mIsSpinning;
    /// <summary>
    /// Once built, the table is reused until a fighter win sets it back to null.
    /// </summary>
    private static CasinoRewardConfig[] sConfigReward;

    private void OnEnable()
    {
        TryGenerateRewards();
        // The free spin is ready once six hours have passed, so the label reads FREE and no
        // countdown starts. If the save data isn't loaded yet, the countdown coroutine waits for
        // it.
        if (SingletonMono<DataManager>.I.saveData != null)
        {
            if ((DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.lastFreeCasino).TotalSeconds >= DateTimeHelper.SECOND_OF_6_HOUR)
            {
                FreeText.text = "FREE";
                return;
            }
        }
        StartCoroutine(CasinoCountdown());
    }

    private void OnDisable()
    {

    }

    private void TryGenerateRewards()
    {
        // An existing table is kept; with no fighter config the table stays null.
        if (sConfigReward != null || ConfigDataManager.configFighter == null)
        {
            return;
        }
        var heroList = ConfigDataManager.configFighter.records;
        // Scanning from the end picks the highest-index hero that has a positive unlock price, is
        // still locked and isn't priced in diamonds.
        for (int i = heroList.Count - 1; i >= 0 ; i--)
        {
            if (heroList[i].unlock_price <= 0 || SingletonMono<DataManager>.I.IsUnlockCharacter(heroList[i].name) || heroList[i].price_type == CurrencyType.DIAMOND)
            {
                continue;
            }
            mHeroReward = i;
            // Fighter table: slot 0 holds the hero with weight 100 (0.1%), and the Zeni slot
            // paying SpinPrice is the most likely at 50000 (50%).
            sConfigReward = new CasinoRewardConfig[]
            {
                new CasinoRewardConfig(CasinoRewardType.FIGHTER, 1, 100),
                new CasinoRewardConfig(CasinoRewardType.ZENIE, 30, 4800),
                new CasinoRewardConfig(CasinoRewardType.DIAMOND, 25, 6000),
                new CasinoRewardConfig(CasinoRewardType.ZENIE, 20, 15000),
                new CasinoRewardConfig(CasinoRewardType.DIAMOND, 50, 2400),
                new CasinoRewardConfig(CasinoRewardType.ZENIE, SpinPrice, 50000),
                new CasinoRewardConfig(CasinoRewardType.DIAMOND, 5, 20000),
                new CasinoRewardConfig(CasinoRewardType.ZENIE, 100, 1700),
            };
            break;
        }

        // With no eligible hero, the fallback table swaps the fighter for a 100-diamond prize of
        // weight 100 at slot 2 and reorders the other slots.
        if (sConfigReward == null)
        {
            sConfigReward = new CasinoRewardConfig[]
            {
                new CasinoRewardConfig(CasinoRewardType.DIAMOND, 5, 20000),
                new CasinoRewardConfig(CasinoRewardType.ZENIE, SpinPrice, 50000),
                new CasinoRewardConfig(CasinoRewardType.DIAMOND, 100, 100),
                new CasinoRewardConfig(CasinoRewardType.ZENIE, 20, 15000),
                new CasinoRewardConfig(CasinoRewardType.DIAMOND, 50, 2400),
                new CasinoRewardConfig(CasinoRewardType.ZENIE, 30, 4800),
                new CasinoRewardConfig(CasinoRewardType.DIAMOND, 25, 6000),
                new CasinoRewardConfig(CasinoRewardType.ZENIE, 100, 1700),
            };
        }
    }

    #region VIEW IMPLEMENTATION
    public override void Setup(ViewParams viewParams)
    {
        // RewardImages and RewardTexts need at least as many entries as the table has slots.
        for (int i = 0; i < sConfigReward.Length; i++)
        {
            if (sConfigReward[i].type == CasinoRewardType.FIGHTER)
            {
                // The fighter slot shows the hero's avatar loaded from Resources and no amount.
                RewardImages[i].sprite = Resources.Load<Sprite>(string.Format("UI/InGameAvatar/{0}", ConfigDataManager.configFighter.records[mHeroReward].image));
                RewardTexts[i].text = string.Empty;
            }
            else
            {
                RewardImages[i].sprite = RewardImageSprites[(int)sConfigReward[i].type];
                RewardTexts[i].text = sConfigReward[i].amount.ToString();
            }
            // Only diamond icons keep their aspect ratio.
            RewardImages[i].preserveAspect = sConfigReward[i].type == CasinoRewardType.DIAMOND;
        }
        BuyText.text = "x" + SpinPrice;
        UpdateUI();
    }

    private void UpdateUI()
    {
        zenie.text = SingletonMono<DataManager>.I.zeni.ToString();
        diamond.text = SingletonMono<DataManager>.I.diamond.ToString();
        BuyButton.interactable = !mIsSpinning;
        AdsButton.interactable = !mIsSpinning;
        FreeButton.interactable = !mIsSpinning;
        // The ads button stays hidden after every refresh.
        AdsButton.gameObject.SetActive(false);
    }
    #endregion

    #region COUNTDOWN
    /// <summary>
    /// Waits for the save data, then updates the remaining time each second; once the time goes
    /// negative, the label reads FREE and the buttons refresh.
    /// </summary>
    System.Collections.IEnumerator CasinoCountdown()
    {
        yield return new WaitUntil(()=>
            {
                return SingletonMono<DataManager>.I.saveData != null;
            });
        double delta = 0;
        while (true)
        {
            // Six hours minus the time since the last free spin; for example, 2 hours elapsed
            // leaves 14400 seconds.
            delta = DateTimeHelper.SECOND_OF_6_HOUR - (DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.lastFreeCasino).TotalSeconds;
            if(delta < 0)
            {
                break;
            }
            FreeText.text = TimeToString((int)delta);
            yield return new WaitForSeconds(1f);
        }
        yield return null;
        FreeText.text = "FREE";
        UpdateUI();
    }

    /// <summary>
    /// Hours are not wrapped; for example, 3725 seconds becomes 01:02:05.
    /// </summary>
    private string TimeToString(int time)
    {
        int seconds = time % 60;
        int minutes = (time / 60) % 60;
        int hours = time / 3600;

        return string.Format("{0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds);
    }
    #endregion

    #region CALLBACK
    public void FreeSpin()
    {
        if (mIsSpinning)
        {
            return;
        }
        // A positive remaining time means the cooldown is still running; zero or less allows the
        // spin.
        if (DateTimeHelper.SECOND_OF_6_HOUR - (DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.I.saveData.lastFreeCasino).TotalSeconds > 0)
        {
            return;
        }
        mIsSpinning = true;
        RequestSpin(SpinType.FreeSpin);
        UpdateUI();
        // The timestamp is stored and saved as the spin starts, and a new countdown runs from it.
        SingletonMono<DataManager>.I.saveData.lastFreeCasino = DateTimeHelper.GetTimeNow();
        StartCoroutine(CasinoCountdown());
        SingletonMono<DataManager>.I.SaveGameData();
    }

    public void BuySpin()
    {
        if (mIsSpinning)
        {
            return;
        }
        // With fewer than SpinPrice diamonds, a message shows and nothing is spent; otherwise the
        // diamonds are taken before the spin.
        if (SingletonMono<DataManager>.I.diamond < SpinPrice)
        {
            MessageDialogParams param = new MessageDialogParams();
            param.msg = "You don't have enough resources to spin!!";
            DialogManager.Show(DialogIndex.MessageDialog, param);
            return;
        }
        SingletonMono<DataManager>.I.SpendDiamond(SpinPrice);
        mIsSpinning = true;
        RequestSpin(SpinType.DiamondSpin);
        UpdateUI();
    }

    public void AdsSpin()
    {
    }

    private void OnAdsAvailable(bool result)
    {
        UpdateUI();
    }

    private void OnAdsEnd(AdsManager.AdsVideoEndError error)
    {
        UpdateUI();
    }

    private void RequestSpin(SpinType spinType)
    {
        // Subtracts each slot's weight from a draw in 0..99999 until the draw falls below the
        // current weight. For example, 30000 in the fighter table drops to 29900, 25100, 19100,
        // 4100 and 1700, then stops at slot 5.
        var rewardId = 0;
        var random = Random.Range(0, TotalChance);
        for (int i = 0; i < sConfigReward.Length; i++)
        {
            rewardId = i;
            if (random < sConfigReward[i].chance)
            {
                break;
            }
            random -= sConfigReward[i].chance;
        }

        // Each slot spans 45 degrees, and the target adds 12 to 17 full turns and a jitter of
        // -10..9 degrees. For example, slot 5 with jitter 3 and 12 turns gives -(-225 + 3 + 4320)
        // = -4098.
        var angle = -rewardId * 45f;
        var randomDegree = Random.Range(-10, 10);
        int fullTurns = Random.Range(12, 18);
        var angleZ = -(angle + randomDegree + 360f * fullTurns);
        // The spin lasts 5.5 seconds, using one of seven decelerating eases chosen at random.
        float time = 5.5f;
        var oldRotation = RotateObject.transform.rotation;
        var easeTypes = new Ease[]
            {
                Ease.OutSine,
                Ease.OutQuad,
                Ease.OutCubic,
                Ease.OutQuart,
                Ease.OutQuint,
                Ease.OutExpo,
                Ease.OutCirc,
            };
        DOTween.To(() => {
                return RotateObject.transform.rotation;
            }, (x) =>
            {
                RotateObject.transform.rotation = x;
            }, new Vector3(oldRotation.x, oldRotation.y, angleZ), time)
            .SetEase(easeTypes[UnityEngine.Random.Range(0, easeTypes.Length)])
            .OnComplete(()=>{
                // The captured rewardId ties the tracked event and the granted prize to the drawn
                // slot.
                Dictionary<string, object> eventData = new Dictionary<string, object>();
                eventData["currency"] = spinType.ToString();
                eventData["reward_id"] = sConfigReward[rewardId].type.ToString();
                eventData["reward_num"] = sConfigReward[rewardId].amount;
                SingletonMono<TrackingManager>.I.TrackEvent("CASINO", eventData);

                StartCoroutine(CRGetReward(sConfigReward[rewardId].type, sConfigReward[rewardId].amount));
            });
    }

    /// <summary>
    /// Half a second after the wheel stops, grants the prize and shows a message, and only then
    /// clears mIsSpinning.
    /// </summary>
    System.Collections.IEnumerator CRGetReward(CasinoRewardType type, int amount)
    {
        yield return new WaitForSeconds(0.5f);
        MessageDialogParams param = new MessageDialogParams();
        if (type == CasinoRewardType.ZENIE)
        {
            SingletonMono<DataManager>.I.AddZeni(amount);
            param.msg = string.Format("Congratulations! You get {0} Zeni from casino!!", amount);
        }
        else if (type == CasinoRewardType.DIAMOND)
        {
            SingletonMono<DataManager>.I.AddDiamond(amount);
            param.msg = string.Format("Congratulations! You get {0} Diamond from casino!!", amount);
        }
        else if (type == CasinoRewardType.FIGHTER)
        {
            // The hero's name is read before mHeroReward is reset. Rebuilding the table then
            // offers the next eligible hero or the fallback table, and Setup redraws the wheel.
            SingletonMono<DataManager>.I.UnlockNewCharacter(CurrencyType.ZENIE, 0, ConfigDataManager.configFighter.records[mHeroReward].name);
            param.msg = string.Format("Congratulations! You unlock {0}!!", ConfigDataManager.configFighter.records[mHeroReward].name);
            mHeroReward = -1;
            sConfigReward = null;
            TryGenerateRewards();
            Setup(null);
        }
        DialogManager.Show(DialogIndex.MessageDialog, param);
        mIsSpinning = false;
        UpdateUI();
    }

    public override bool PreWalkIn()
    {
        SingletonMono<UI2DManager>.I.ShowUI(UI2DManager.UI2D.SHOP);
        return base.PreWalkIn();
    }

    public override void WalkedIn()
    {
        SingletonMono<AudioManager>.I.PlayMusic(MusicIndex.ARCADE);
        SingletonMono<GlobalGUI>.I.loadUIView.EndLoadView(null);
    }

    public override void WalkedOut()
    {
        SingletonMono<AudioManager>.I.StopMusic();
    }

    public void OnBack()
    {
        SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
        // Switches to MenuView from the loading screen's start callback.
        SingletonMono<GlobalGUI>.I.loadUIView.StartLoadView(() =>
            {
                ViewManager.BackEmptyWithView(ViewIndex.MenuView);
            });
    }
    #endregion
}
