/*
 * A serializable record for one product. It holds the game-side enum key, the store product ID, an
 * integer price, the store ProductType and a display name, each exposed through a read-only
 * property that is filled in through the inspector.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

[Serializable]
public class InAppInfo
{
    [SerializeField] private InAppProduct Product_p;
    [SerializeField] private string ProductID_p;
    [SerializeField] private int Price_p;
    [SerializeField] private ProductType ProductType_p;
    [SerializeField] private string Name_p;

    public InAppProduct Product
    { get => Product_p; }

    public string ProductID
    { get => ProductID_p; }

    public int Price
    { get => Price_p; }

    public ProductType ProductType
    { get => ProductType_p; }

    public string Name
    { get => Name_p; }

    /// <summary>
    /// Formatting is left to CommonMethods, which receives the stored integer Price.
    /// </summary>
    public string GetPriceAsStringWith99()
    {
        return CommonMethods.GetPriceAsStringWith99(Price);
    }
}
