/*
 * A serializable cost, income and time triple kept in private serialized fields.
 */
using System;
using UnityEngine;

/// <summary>
/// Contains information for a specific upgrade definition 
/// </summary>
[Serializable]
public class BuildingLevelInfo
{
    [SerializeField]
    private double cost;

    [SerializeField]
    private double income;

    [SerializeField]
    private double time;

    /// <summary>
    /// Values are set only here or by Unity serialization, because the properties below have no
    /// setters.
    /// </summary>
    public BuildingLevelInfo(double cost, double income, double time)
    {
        this.cost = cost;
        this.income = income;
        this.time = time;
    }

    public double Cost { get { return cost; } }
    public double Income { get { return income; } }
    public double Time { get { return time; } }
}
