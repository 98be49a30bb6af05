/*
 * Builds the building economy table for one world from a string grid in which each building takes
 * three consecutive rows (income, cost, seconds) and each usable column becomes one level entry,
 * with commas stripped before culture-independent parsing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Sirenix.OdinInspector;

public class BuildingsEconomyDB : ScriptableObject
{
    private const int EOFvalue = 2;
    private const int BuildingTypeCount = 3;

    [SerializeField]
    private List<BuildingInfo> buildings;

    public List<BuildingInfo> Buildings { get { return buildings; } }

    public void AddElemToList(string[,] data, int worldID)
    {
        // Replaces any earlier list, so each call keeps only one world's buildings.
        buildings = new List<BuildingInfo>();
        double cost = 0, income = 0, seconds = 0;
        int k = 0, buildingID = 0;
        // Stops short of the last two rows, since each building reads rows k to k+2.
        while (k < data.GetLength(0) - EOFvalue)
        {
            BuildingInfo building = new BuildingInfo();
            building.EconomyInfo = new List<BuildingLevelInfo>();
            // World 2's third building (buildingID 2) gets 22.
            building.BuildingID = worldID * 10 + buildingID;
            // Skips column 0 and the last three columns.
            for (int j = 1; j < data.GetLength(1) - BuildingTypeCount; j++)
            {
                data[k, j] = RemoveCommas(data[k, j]);
                data[k + 1, j] = RemoveCommas(data[k + 1, j]);
                data[k + 2, j] = RemoveCommas(data[k + 2, j]);
                // A failed parse leaves that value at 0.
                double.TryParse(data[k, j], NumberStyles.Float, CommonGetters.IndependentCultureInfo, out income);
                double.TryParse(data[k + 1, j], NumberStyles.Float, CommonGetters.IndependentCultureInfo, out cost);
                double.TryParse(data[k + 2, j], NumberStyles.Float, CommonGetters.IndependentCultureInfo, out seconds);
                building.AddElemToList(cost, income, seconds);
            }
            buildings.Add(building);
            k += BuildingTypeCount;
            buildingID++;
        }
    }

    private string RemoveCommas(string data)
    {
        if (data != null)
        {
            // Strips digit-group commas, so "1,500" becomes "1500".
            data = data.Replace(",", string.Empty);
        }
        return data;
    }
}
