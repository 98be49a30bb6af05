/*
 * Holds an asset-stored list of money units, each pairing an exponent with a full and a short
 * display name, read through getters only.
 */
using System.Collections.Generic;
using UnityEngine;

public class MoneyInfoDB : ScriptableObject
{
    [SerializeField] List<MoneyInfo> moneyInfos;

    public List<MoneyInfo> MoneyInfos { get => moneyInfos; }
}

[System.Serializable]
public class MoneyInfo
{
    [SerializeField] int exponent;
    [SerializeField] string fullName;
    [SerializeField] string shortName;

    public int Exponent { get => exponent; }
    public string FullName { get => fullName; }
    public string ShortName { get => shortName; }
}
