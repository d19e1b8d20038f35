/*
 * Keeps the player's save data and the sound and music switches, loading the save once through
 * Init and writing the whole save back after each change. Sound and music are stored as plain
 * PlayerPrefs ints, while the save is one JSON string stored through ObscuredPrefs under a single
 * key. Every mutator edits saveData in memory and then calls SaveGameData, so the stored copy
 * follows each change. Init must run before any member that reads saveData, or those members hit a
 * null save.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using UnityEngine;

public class DataManager : SingletonMono<DataManager>
{
    /// <summary>
    /// Set only when no usable save string was found at load, so a fresh GameSaveData was created.
    /// </summary>
    public bool firstLaunch;

    public GameSaveData saveData;

    public bool isSoundOn
    {
        get
        {
            // Stored as 1 or 0; the default of 1 makes the switch read as on when the key has
            // never been written.
            return PlayerPrefs.GetInt("SoundOn", 1) == 1;
        }
        set
        {
            int boolValue = (value) ? 1 : 0;
            PlayerPrefs.SetInt("SoundOn", boolValue);
        }
    }

    public bool isMusicOn
    {
        get
        {
            return PlayerPrefs.GetInt("MusicOn", 1) == 1;
        }
        set
        {
            int boolValue = value ? 1 : 0;
            PlayerPrefs.SetInt("MusicOn", boolValue);
        }
    }

    public int zeni
    {
        get { return saveData.zeni; }
    }

    public int diamond
    {
        get { return saveData.diamond; }
    }

    public bool hasFirstPurchaseBonus
    {
        get
        {
            // True when no tracked pack has a positive purchase count, for example when every
            // ShopManager.AGamePack entry is absent or at zero; a null dictionary also counts as
            // true.
            Dictionary<string, int> iapDatas = saveData.iapPurchased;
            if (iapDatas == null) return true;
            for (int i = 0; i < ShopManager.AGamePack.Length; i++)
            {
                if (iapDatas.ContainsKey(ShopManager.AGamePack[i]) && iapDatas[ShopManager.AGamePack[i]] > 0)
                    return false;
            }

            return true;
        }
    }

    public void Init(Action _callback)
    {
        LoadSaveGameData();
        if (_callback != null) _callback();
    }

    private void LoadSaveGameData()
    {
        string dataString = ObscuredPrefs.GetString("SAVE_GAME_DATA", string.Empty);

        // A string of ten characters or fewer, including the empty default, is treated as no save
        // and falls to a new, initialised GameSaveData.
        if (dataString != null && dataString.Length > 10)
        {
            // TypeNameHandling.None makes Newtonsoft ignore any type-name metadata, so the
            // declared GameSaveData type decides what is built.
            saveData = JsonConvert.DeserializeObject<GameSaveData>(dataString, new JsonSerializerSettings()
            {
                TypeNameHandling = TypeNameHandling.None
            });
        }
        else
        {
            saveData = new GameSaveData();
            saveData.InitData();

            firstLaunch = true;
        }
    }

    public void CheckResetNewDay()
    {
        // Compares calendar dates only, so a last login at 23:50 yesterday triggers the reset,
        // while several calls on the same day after the reset are skipped as long as lastLogin
        // holds today's date.
        if (saveData.lastLogin.Date != System.DateTime.Today)
        {
            saveData.rewardVideoView = 0;
            saveData.dailyTask = new Dictionary<int, DailyTaskData>();
            // The stored date is whatever DateTimeHelper.GetTimeNow returns, which the next
            // comparison against DateTime.Today relies on.
            saveData.lastLogin = DateTimeHelper.GetTimeNow();
            SaveGameData();
        }
    }

    public void SaveGameData()
    {
        // The whole save is serialised each time, and the ten-character check mirrors the one used
        // at load so a too-short string is never written.
        string dataString = JsonConvert.SerializeObject(saveData);
        if (dataString != null && dataString.Length > 10)
        {
            ObscuredPrefs.SetString("SAVE_GAME_DATA", dataString);
            ObscuredPrefs.Save();
        }
    }

    public void SpendZeni(int zeni)
    {
        // The amount is subtracted as given with no balance check here, then the new total is
        // saved.
        saveData.zeni -= zeni;
        SaveGameData();
    }

    public void AddZeni(int zeni)
    {
        saveData.zeni += zeni;
        SaveGameData();
    }

    public void SpendDiamond(int diamond)
    {
        saveData.diamond -= diamond;
        SaveGameData();
    }

    public void AddDiamond(int diamond)
    {
        saveData.diamond += diamond;
        SaveGameData();
    }

    public void UnlockNewCharacter(CurrencyType type, int price, string name)
    {
        // Only DIAMOND and ZENIE deduct anything; any other currency type still unlocks the
        // character at no cost.
        if (type == CurrencyType.DIAMOND)
        {
            saveData.diamond -= price;
        }
        else if (type == CurrencyType.ZENIE)
        {
            saveData.zeni -= price;
        }

        saveData.UnlockNewCharacter(name);
        SaveGameData();
    }

    public bool IsUnlockCharacter(string name)
    {
        if (saveData.unlockCharacter.Contains(name))
        {
            return true;
        }
        return false;
    }


    public void UnlockAds()
    {
        saveData.isUnlockAds = true;
        SaveGameData();
    }

    public void LockAds()
    {
        saveData.isUnlockAds = false;
        SaveGameData();
    }

    public DailyTaskData GetDailyMission(int taskID)
    {
        // A missing task gets a default entry added to memory; it is written only at the next
        // SaveGameData call.
        if (!saveData.dailyTask.ContainsKey(taskID))
        {
            DailyTaskData d = new DailyTaskData();
            saveData.dailyTask.Add(taskID, d);
        }

        return saveData.dailyTask[taskID];
    }

    public void UpdateDailyMission(int taskID, int num)
    {
        if (saveData.dailyTask.ContainsKey(taskID))
        {
            // Adds to the running count, for example a stored 2 plus num 3 gives 5; a missing task
            // starts at num.
            saveData.dailyTask[taskID].number += (num);
        }
        else
        {
            DailyTaskData d = new DailyTaskData();
            d.number = num;
            saveData.dailyTask.Add(taskID, d);
        }
        SaveGameData();
    }

    public void ClaimedDailyMission(int taskID)
    {
        if (saveData.dailyTask.ContainsKey(taskID))
        {
            saveData.dailyTask[taskID].isClaimed = true;
        }
        else
        {
            // A task claimed before any progress was recorded is created with its default count
            // and the claimed flag set.
            DailyTaskData d = new DailyTaskData();
            d.isClaimed = true;
            saveData.dailyTask.Add(taskID, d);
        }
        SaveGameData();
    }

    public void UpdateLoginReward(int day)
    {
        saveData.dayLogin = day;
        SaveGameData();
    }
}
