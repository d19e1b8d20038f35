/*
 * The fighter table: each fighter's name, the image its pictures are named after, and its unlock
 * price (0 is free) with the currency it is paid in.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConfigFighter : ScriptableObject
{
    public List<ConfigFighterRecord> records;
}

[System.Serializable]
public class ConfigFighterRecord
{
    public string name;
    public string image;
    public int unlock_price;
    public CurrencyType price_type;
}
