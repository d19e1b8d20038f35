/*
 * The daily tasks, in the order of the menu's task panel: the task id, its description, the
 * target count and the reward with its currency.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConfigDailyMission : ScriptableObject
{
    public List<ConfigDailyMissionRecord> records;
}

[System.Serializable]
public class ConfigDailyMissionRecord
{
    public int id;
    public string desciption;
    public int target;
    public int reward;
    public CurrencyType reward_type;
}
