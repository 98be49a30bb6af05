/*
 * Keeps the visual data for shop entries as an asset. Each entry pairs an icon, a name and an
 * element type with three product fields and a premium description, all read through getters.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopVisualInfoDB : ScriptableObject
{
    /// <summary>
    /// Because this field is public, Unity serializes it and the inspector can edit it directly.
    /// The capacity of 6 only presizes the list and does not limit how many entries it holds.
    /// </summary>
    public List<ShopVisualInfo> infos = new List<ShopVisualInfo>(6);

    public List<ShopVisualInfo> Infos { get => infos; }
}

[System.Serializable]
public class ShopVisualInfo
{
    [SerializeField] Sprite icon;
    [SerializeField] string name;
    [SerializeField] ShopElementType type;
    [SerializeField] InAppProduct iappProduct;
    [SerializeField] PremiumShopProduct premiumProduct;
    [SerializeField] SpecialShopProduct specialProduct;

    [SerializeField] string premiumProductDescription;

    public InAppProduct IappProduct { get => iappProduct; }
    public PremiumShopProduct PremiumProduct { get => premiumProduct; }
    public SpecialShopProduct SpecialProduct { get => specialProduct; }

    public Sprite Icon { get => icon; }
    public string Name { get => name; }
    public ShopElementType Type { get => type; }
    public string PremiumProductDescription { get => premiumProductDescription; }
}
