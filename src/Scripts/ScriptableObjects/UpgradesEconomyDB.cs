/*
 * Turns a two-dimensional string table, with one upgrade entry per column, into a serialized list
 * of upgrade records. AddElemToList strips commas from each cell and maps the code strings through
 * GetUpgradeType and GetTargetID. It then parses the cost and either starts a new record or adds
 * the cost to the record with the same target and type.
 */
using UnityEngine;
using IdleCore;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Costs holds one value per column found for the same target and type, in column order, and starts
/// with the constructor's cost.
/// </summary>
[Serializable]
public class UpgradeInfo
{
    [  SerializeField] private UpgradeType upgradeType;
    [SerializeField] private int targetID;
    [SerializeField] private List<double> costs;

    public UpgradeInfo(int targetID, UpgradeType upgradeType, double cost)
    {
        this.targetID = targetID;
        this.upgradeType = upgradeType;
        costs = new List<double>();
        costs.Add(cost);
    }

    public int TargetID => targetID;
    public UpgradeType UpgradeType => upgradeType;
    public List<double> Costs => costs;
}

public class UpgradesEconomyDB : ScriptableObject
{
    [SerializeField] private List<UpgradeInfo> upgradesInfo;

    public List<UpgradeInfo> UpgradesInfo => upgradesInfo;

    /// <summary>
    /// This replaces any earlier list. Row 0 holds the upgrade code, row 1 the target code and row
    /// 3 the cost. Only columns 1 through second-to-last are read.
    /// </summary>
    public void AddElemToList(string[,] data, int worldID)
    {
        int targetID;
        upgradesInfo = new List<UpgradeInfo>();
        double cost = 0;
        UpgradeType type = UpgradeType.None;
        for (int i = 1; i < data.GetLength(1) - 1; i++)
        {
            data[0, i] = RemoveCommas(data[0, i]);
            data[1, i] = RemoveCommas(data[1, i]);
            data[2, i] = RemoveCommas(data[2, i]);
            data[3, i] = RemoveCommas(data[3, i]);
            type = GetUpgradeType(data[0, i]);
            targetID = GetTargetID(data[1, i]);
            // Building income targets are shifted by ten per world, so a code that maps to 3
            // becomes 23 in world 2.
            if (type == UpgradeType.BuildingIncomeUpgrade)
                targetID += 10 * worldID;
            // A failed parse, including a null cell, leaves cost at 0, and the entry is still
            // stored.
            Double.TryParse(data[3, i], NumberStyles.Float, CommonGetters.IndependentCultureInfo, out cost);
            // A repeated target and type adds another cost level rather than another record.
            UpgradeInfo info = upgradesInfo.Find(x => x.TargetID == targetID && x.UpgradeType == type);
            if (info == null)
                upgradesInfo.Add(new UpgradeInfo(targetID, type, cost));
            else
                info.Costs.Add(cost);
        }
       
    }

    private int GetTargetID(string data)
    {
        switch (data)
        {
            // World1 Buildings
            case "b1":
                return (int)Building1Type.Parking;
            case "b2":
                return (int)Building1Type.Bar;
            case "b3":
                return (int)Building1Type.GasFutureStation;
            case "b4":
                return (int)Building1Type.StripClub;
            case "b5":
                return (int)Building1Type.ArmsShop;
            case "b6":
                return (int)Building1Type.TlikDisco;
            case "b7":
                return (int)Building1Type.Pawnshop;
            case "b8":
                return (int)Building1Type.HotDog;
            case "b9":
                return (int)Building1Type.Motel;
            case "b10":
                return (int)Building1Type.TunChiakoCenter;
            case "b11":
                return 0;
            // Unknown codes give -1, and that entry is still stored.
            default:
                return -1;
        }
    }

    private UpgradeType GetUpgradeType(string data)
    {
        switch (data)
        {
            case "u1":
                return UpgradeType.BuildingIncomeUpgrade;
            case "u2":
                return UpgradeType.CashIncomeUpgrade;
            default:
                return UpgradeType.None;
        }
    }

    /// <summary>
    /// Stripping the commas lets "1,500" parse as 1500 under the invariant culture. A null cell is
    /// returned unchanged.
    /// </summary>
    private string RemoveCommas(string data)
    {
        if (data != null)
            data = data.Replace(",", String.Empty);
        return data;
    }
   
}
