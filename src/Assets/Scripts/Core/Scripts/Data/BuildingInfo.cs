/*
 * A serializable economy table for one building: its ID plus a list of cost, income and time
 * entries that AddElemToList extends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BuildingInfo
{
    [SerializeField]
    private int buildingID;

    [SerializeField]
    private List<BuildingLevelInfo> economyInfo;

    public int BuildingID { get { return buildingID; } set { buildingID = value; } }
    public List<BuildingLevelInfo> EconomyInfo { get { return economyInfo; } set { economyInfo = value; } }

    /// <summary>
    /// Appends at the end of the list, so economyInfo must already exist or Add throws.
    /// </summary>
    public void AddElemToList(double cost, double income, double time)
    {
        economyInfo.Add(new BuildingLevelInfo(cost, income, time));
    }
}
