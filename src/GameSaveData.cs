/*
 * Holds one player's saved progress as a plain object that Newtonsoft.Json serializes through its
 * public properties, with the private fields only backing them. A new instance gets default
 * counters and empty daily-task and purchase maps. InitData then sets the fresh-game values,
 * including the starting fighters taken from the loaded fighter config table, so ConfigDataManager
 * must have finished loading before it runs. UnlockNewCharacter grows the unlocked list during
 * play.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

public enum GameDifficult
{
    EASY,
    NORMAL,
    HARD
}

public class GameSaveData
{
    private int codeVersion_;
    private List<string> unlockCharacter_;
    private bool isUnlockAds_;
    private int zeni_;
    private int diamond_;
    private bool buffgold_;
    private int dayLogin_;
    private int rewardVideoView_;
    private int vegetaAdsWatched_;
    private int frieza3AdsWatched_;
    private Dictionary<int, DailyTaskData> dailyTask_;
    private Dictionary<string, int> iapPurchased_;
    private GameDifficult gameDifficult_;
    private int lastHeroChoose_;
    private DateTime lastLogin_;
    private DateTime lastFreeCasino_;
    private DateTime starterPackTime_;
    /// <summary>
    /// unlockCharacter_ and diamond_ keep their defaults here; InitData or deserialization supplies
    /// them.
    /// </summary>
    public GameSaveData()
    {
        dayLogin_         = 0;
        zeni_             = 0;
        rewardVideoView_  = 0;
        // One year before now, so the last free casino time starts well in the past.
        lastFreeCasino_   = DateTime.Now.AddYears(-1);
        gameDifficult_    = GameDifficult.EASY;
        dailyTask_        = new Dictionary<int, DailyTaskData>();
        iapPurchased_            = new Dictionary<string, int>();
        // A freshly constructed object still holds default(DateTime), year 1, so this test always
        // passes here and the pack time starts at the current local time.
        if (starterPackTime_.Year < 2000)
        {
            starterPackTime_ = DateTime.Now;
        }
    }

    /// <summary>
    /// The short JSON keys cv, dt and iap are used for these three properties; the other properties
    /// are written under their own names.
    /// </summary>
    [JsonProperty(PropertyName ="cv")]
    public int codeVersion
    {
        get { return codeVersion_; }
        set { codeVersion_ = value; }
    }

    public List<string> unlockCharacter
    {
        get { return unlockCharacter_; }
        set { unlockCharacter_ = value; }
    }

    public bool isUnlockAds
    {
        get { return isUnlockAds_; }
        set { isUnlockAds_ = value; }
    }

    public int zeni
    {
        get { return this.zeni_; }
        set { this.zeni_ = value; }
    }

    public int diamond
    {
        get { return this.diamond_; }
        set { this.diamond_ = value; }
    }

    public bool buffgold
    {
        get { return this.buffgold_; }
        set { this.buffgold_ = value; }
    }

    public int dayLogin
    {
        get { return this.dayLogin_; }
        set { this.dayLogin_ = value; }
    }
    public int rewardVideoView
    {
        get { return this.rewardVideoView_; }
        set { this.rewardVideoView_ = value; }
    }
    public int vegetaAdsWatched
    {
        get { return this.vegetaAdsWatched_; }
        set { this.vegetaAdsWatched_ = value; }
    }
    public int friezaAdsWatched
    {
        get { return this.frieza3AdsWatched_; }
        set { this.frieza3AdsWatched_ = value; }
    }

    [JsonProperty(PropertyName ="dt")]
    public Dictionary<int, DailyTaskData> dailyTask
    {
        get { return this.dailyTask_; }
        set { this.dailyTask_ = value; }
    }

    [JsonProperty(PropertyName ="iap")]
    public Dictionary<string, int> iapPurchased
    {
        get { return this.iapPurchased_; }
        set { this.iapPurchased_ = value; }
    }

    public GameDifficult gameDifficult
    {
        get { return gameDifficult_; }
        set { this.gameDifficult_ = value; }
    }

    public int lastHeroChoose
    {
        get { return lastHeroChoose_; }
        set { this.lastHeroChoose_ = value; }
    }

    public DateTime lastLogin
    {
        get { return this.lastLogin_; }
        set { this.lastLogin_ = value; }
    }
    public DateTime lastFreeCasino
    {
        get { return this.lastFreeCasino_; }
        set { this.lastFreeCasino_ = value; }
    }

    public DateTime starterPackTime
    {
        get { return this.starterPackTime_; }
        set { this.starterPackTime_ = value; }
    }

    /// <summary>
    /// Resets to a new-game state: zero currency except 40 diamonds, hero index 0, and every
    /// fighter whose unlock_price is 0 unlocked. For example, records priced 0, 500 and 0 unlock
    /// the first and third names. Reads ConfigDataManager.configFighter, so config loading must
    /// finish first. Daily tasks, purchases and the ad counters keep whatever they held.
    /// </summary>
    public void InitData()
    {
        this.dayLogin_ = 0;
        this.zeni_ = 0;
        this.diamond_ = 40;
        rewardVideoView_ = 0;
        lastHeroChoose_ = 0;
        lastFreeCasino_ = DateTime.Now.AddYears(-1);
        starterPackTime_  = DateTime.Now;
        unlockCharacter_  = new List<string>();
        for (int i = 0; i < ConfigDataManager.configFighter.records.Count; i++)
        {
            if (ConfigDataManager.configFighter.records[i].unlock_price == 0)
            {
                unlockCharacter_.Add(ConfigDataManager.configFighter.records[i].name);
            }
        }
    }
    /// <summary>
    /// Appends without checking for an existing entry, so unlocking the same name twice stores it
    /// twice; needs the list created by InitData or by deserialization.
    /// </summary>
    public void UnlockNewCharacter(string name)
    {
        unlockCharacter_.Add(name);
    }
}
