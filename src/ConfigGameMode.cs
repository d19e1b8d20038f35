/*
 * The game-mode table: one record per mode and difficulty, whose id is difficulty * 4 + mode,
 * with the mode's name, rule and zeni reward.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConfigGameMode : ScriptableObject
{
    public List<ConfigGameModeRecord> records;

    public ConfigGameModeRecord GetRecord(int id)
    {
        return records.Find(record => record.id == id);
    }
}

[System.Serializable]
public class ConfigGameModeRecord
{
    public int id;
    public string name;
    public string rule;
    public int reward;
}
