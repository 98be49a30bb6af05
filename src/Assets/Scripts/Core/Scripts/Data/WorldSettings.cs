/*
 * Holds a world's unlock cost and a discounted variant of it.
 */
using System;
using UnityEngine;

[Serializable]
public class WorldSettings
{
    public const float COST_REDUCTION = 0.5F;

    [SerializeField]
    private double nextWorldUnlockCost;

    [SerializeField]
    private double costReductionMultiplier = COST_REDUCTION;

    public double NextWorldUnlockCost { get { return nextWorldUnlockCost; } }
    /// <summary>
    /// Scales the cost by the multiplier; for example 1000 × 0.5 gives 500.
    /// </summary>
    public double NextWorldUnlockCostWithAd { get { return nextWorldUnlockCost * costReductionMultiplier; } }
}
