/*
 * The battle map table, in the order the stage button cycles through it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConfigBattleMap : ScriptableObject
{
    public List<ConfigBattleMapRecord> records;
}

[System.Serializable]
public class ConfigBattleMapRecord
{
    public string name;
}
