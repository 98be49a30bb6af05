using System;

// The in-app store the game talks to (InAppManager.Instance): the Unity IAP one or the dummy one.
public interface IInAppManager
{
    void BuyProduct(InAppProduct product);
    bool RestorePurchases();
    string GetLocalizedPrice(InAppProduct product);
    void RegisterToOnProductBought(Action<InAppProduct, bool> action);
    void UnregisterFromOnProductBought(Action<InAppProduct, bool> action);
}
