/*
 * Holds shop pricing data as a ScriptableObject asset, loaded through DBs.ShopPrices from
 * "DBs/ShopPrices". It stores a list of per-product price entries and the number of seconds
 * between daily gifts, all exposed read-only.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopPrices : ScriptableObject
{
    [SerializeField] List<ShopPricesInfo> shopPricesInfo;

    [SerializeField] int dailyGiftSecondsBetween;
    public List<ShopPricesInfo> ShopPricesInfo { get => shopPricesInfo; }
    public int DailyGiftSecondsBetween { get => dailyGiftSecondsBetween; }
}
[System.Serializable]
public class ShopPricesInfo
{
    [SerializeField] InAppProduct inAppProduct;
    [SerializeField] double itemCost;
    [SerializeField] double premiumCashBonus;


    public InAppProduct InAppProduct { get => inAppProduct; }
    public double ItemCost { get => itemCost; }
    public double PremiumCashBonus { get => premiumCashBonus; }
}
