using System.Linq;

// Gives the player what a paid in-app pack holds (its gems) and records the purchase.
public static class InAppGranter
{
    // The packs are consumables: the store hands a purchase on (restoring it) only while it is not completed,
    // that is, before it was granted, so a restored purchase is granted like a new one.
    public static void GrantInApp(InAppProduct product, bool isRestoring)
    {
        var amount = (int)DBs.ShopPrices.ShopPricesInfo.First(x => x.InAppProduct == product).PremiumCashBonus;

        Singleton<PremiumCurrencyAccess>.Instance.AddTransaction(amount, product.ToString(), PremiumCurrencyAccess.TransactionSource.InAppPurchase);
        StoredDataHelper.IAPs.BuyInApp(product);
    }
}
