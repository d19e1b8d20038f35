/*
 * The enemy AI levels, each for one difficulty (GameDifficult as an int).
 */
using System.Collections.Generic;
using UnityEngine;

public class ConfigAI : ScriptableObject
{
    public List<ConfigAIRecord> records;

    public List<ConfigAIRecord> GetAiLevel(int difficulty)
    {
        return records.FindAll(record => record.difficulty == difficulty);
    }
}

[System.Serializable]
public class ConfigAIRecord
{
    public int id;
    public int difficulty;
}
