/*
 * A ScriptableObject that holds the serialized list of in-app product entries and looks them up in
 * both directions: from an InAppProduct value to its entry or store product ID, and from a store
 * product ID back to the InAppProduct.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InAppDB : ScriptableObject
{
    [SerializeField] private List<InAppInfo> InAppInfos_p;

    public List<InAppInfo> InAppInfos
    { get => InAppInfos_p; }

    /// <summary>
    /// List.Find returns the first match, so with duplicate entries for a product the earliest one
    /// wins. If no entry matches, the result is null, and callers that read from it directly will
    /// throw.
    /// </summary>
    public InAppInfo GetInAppInfo(InAppProduct product)
    {
        return InAppInfos.Find(x => x.Product == product);
    }

    public string GetProductID(InAppProduct product)
    {
        var productInfo = InAppInfos.Find(x => x.Product == product);

        if (productInfo != null)
        {
            return productInfo.ProductID;
        }

        throw new Exception("No product info for product: " + product);
    }

    /// <summary>
    /// This is the reverse of GetProductID. An ID with no matching entry throws instead of
    /// returning a default enum value.
    /// </summary>
    public InAppProduct GetProductByID(string productID)
    {
        var productInfo = InAppInfos.Find(x => x.ProductID == productID);

        if (productInfo != null)
        {
            return productInfo.Product;
        }

        throw new Exception("No product info for product id: " + productID);
    }
}
