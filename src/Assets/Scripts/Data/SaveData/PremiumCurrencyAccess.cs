using System.Linq;

/// <summary>
/// The premium currency (gems) wallet: every amount earned or spent is a saved transaction and the balance is their sum
/// </summary>
public class PremiumCurrencyAccess : Singleton<PremiumCurrencyAccess>
{
    public enum TransactionSource
    {
        DailyGift,
        VideoAd,
        InAppPurchase,
        Spent
    }

    public enum OfferWithPremiumCurrency
    {
        Speedup
    }

    public int CurrencyAmmount => StoredData.CloudData.PremiumCurrencyTransactions.Sum(x => x.Amount);

    public void AddTransaction(int amount, string source, TransactionSource transactionSource)
    {
        var transaction = new PremiumCurrencyTransaction();
        StoredData.CloudData.PremiumCurrencyTransactions.Add(transaction);
        transaction.Guid = System.Guid.NewGuid().ToString();
        transaction.Amount = amount;

        if (amount >= 0)
            SelbeDor.PremiumCurrency.Earned.LogEvent(amount, source + "." + transactionSource);
        else
            SelbeDor.PremiumCurrency.Spent.LogEvent(-amount, source + "." + transactionSource);
    }

    /// <summary>
    /// Spends the amount if the balance holds it
    /// </summary>
    public bool TrySpend(int amount, string source)
    {
        if (CurrencyAmmount < amount)
            return false;

        AddTransaction(-amount, source, TransactionSource.Spent);
        return true;
    }
}
