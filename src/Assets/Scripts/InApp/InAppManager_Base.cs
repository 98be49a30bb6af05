/*
 * The shared base for purchase backends. It implements IInAppManager's price lookup and
 * purchase-event subscription, and leaves buying and restoring to subclasses. Subclasses fill
 * localizedPrices and invoke OnProductBought after granting a product. Init must be called to
 * supply the UI before a subclass shows any feedback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public abstract class InAppManager_Base : MonoBehaviour, IInAppManager
{
    protected InAppManagerUI ui;

    /// <summary>
    /// Subclasses replace this dictionary wholesale when prices load. Until then it is empty, and
    /// every lookup falls back to the error string.
    /// </summary>
    protected Dictionary<InAppProduct, string> localizedPrices = new Dictionary<InAppProduct, string>();
    // (Product, IsRestoring)
    protected Action<InAppProduct, bool> OnProductBought = delegate { };

    public void Init(InAppManagerUI ui)
    {
        this.ui = ui;
    }

    // interface region

    string IInAppManager.GetLocalizedPrice(InAppProduct product)
    {
        return GetLocalizedPrice(product);
    }

    void IInAppManager.RegisterToOnProductBought(Action<InAppProduct, bool> action)
    {
        OnProductBought += action;
    }

    void IInAppManager.UnregisterFromOnProductBought(Action<InAppProduct, bool> action)
    {
        OnProductBought -= action;
    }

    public abstract void BuyProduct(InAppProduct product);
    public abstract bool RestorePurchases();

    // interface region end

    private string GetLocalizedPrice(InAppProduct product)
    {
        // A missing key is logged and returns the literal "ERROR". For the Unity IAP backend, this
        // is what callers see until store initialization has finished.
        if (localizedPrices.ContainsKey(product))
        {
            return localizedPrices[product];
        }

        Debug.Log("No localized price for product: " + product.ToString());
        return "ERROR";
    }
}
