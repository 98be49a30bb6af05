/*
 * Static logging entry points for the Transaction analytics category. The nested classes pass
 * their own types to the generic category, action and label bases, whose CategoryName, ActionName
 * and LabelName are forwarded with each call. Purchase-related labels build a parameter dictionary
 * with the product and the price looked up in DBs.InAppDB. Metric labels send an income value and
 * the matching LogTransactionType to Analytics.LogTransaction, and Ecpm labels forward their
 * arguments to Analytics.LogAdsTransaction. Actions without labels log only the category and
 * action names.
 */
using CA;
using static DBs;
using System.Collections.Generic;

namespace SelbeDor
{
    /// <summary>
    /// The category type is used as its own generic argument, and every nested action and label
    /// repeats it.
    /// </summary>
    public class Transaction : CA.AnalyticsCategory<Transaction>
    {
        /// <summary>
        /// An action with one label per product kind; each label sends the product and its price,
        /// and Subscription adds the purchase date and token.
        /// </summary>
        public class PerhapsPromoCode : AnalyticsCategory<Transaction>.AnalyticsAction<PerhapsPromoCode>
        {
            public class Consumable : AnalyticsCategory<Transaction>.AnalyticsAction<PerhapsPromoCode>.AnalyticsLabel<Consumable>
            {
                /// <summary>
                /// The price is looked up on every call through GetInAppInfo(product), so the
                /// product must be known to InAppDB.
                /// </summary>
                public static void LogEvent(InAppProduct product)
                {
                    var parameters = new Dictionary<string, object>() {
                    {"product", product},
                    {"price", DBs.InAppDB.GetInAppInfo(product).Price}
                    };
                    // Uses the overload that takes a label and parameters.
                    Analytics.LogEvent(CategoryName, ActionName, LabelName, parameters);
                }
            }
            public class NonConsumable : AnalyticsCategory<Transaction>.AnalyticsAction<PerhapsPromoCode>.AnalyticsLabel<NonConsumable>
            {
                /// <summary>
                /// Same parameters as Consumable; only the label differs.
                /// </summary>
                public static void LogEvent(InAppProduct product)
                {
                    var parameters = new Dictionary<string, object>() {
                    {"product", product},
                    {"price", DBs.InAppDB.GetInAppInfo(product).Price}
                    };
                    Analytics.LogEvent(CategoryName, ActionName, LabelName, parameters);
                }
            }
            public class Subscription : AnalyticsCategory<Transaction>.AnalyticsAction<PerhapsPromoCode>.AnalyticsLabel<Subscription>
            {
                /// <summary>
                /// purchaseDate and token are passed through as the caller's strings, unparsed.
                /// </summary>
                public static void LogEvent(InAppProduct product, string purchaseDate, string token)
                {
                    var parameters = new Dictionary<string, object>() {
                    {"product", product},
                    {"price", DBs.InAppDB.GetInAppInfo(product).Price},
                    { "purchaseDate", purchaseDate },
                    { "token", token }
                    };
                    Analytics.LogEvent(CategoryName, ActionName, LabelName, parameters);
                }
            }
        }
        /// <summary>
        /// An action with no label and no parameters, logged through the two-argument overload.
        /// </summary>
        public class RewardedVideo : AnalyticsCategory<Transaction>.AnalyticsAction<RewardedVideo>
        {
            public static void LogEvent()
            {
                Analytics.LogEvent(CategoryName, ActionName);
            }
        }
        /// <summary>
        /// Separate from Ecpm.Interstitial below, which is a label under the Ecpm action, so the
        /// two events carry different action and label names.
        /// </summary>
        public class Interstitial : AnalyticsCategory<Transaction>.AnalyticsAction<Interstitial>
        {
            public static void LogEvent()
            {
                Analytics.LogEvent(CategoryName, ActionName);
            }
        }

        public class InApp : AnalyticsCategory<Transaction>.AnalyticsAction<InApp>
        {
            /// <summary>
            /// Logs the same product and price pair as the PerhapsPromoCode labels, under the InApp
            /// action.
            /// </summary>
            public class Purchased : AnalyticsCategory<Transaction>.AnalyticsAction<InApp>.AnalyticsLabel<Purchased>
            {
                public static void LogEvent(InAppProduct product)
                {
                    var parameters = new Dictionary<string, object>() {
                    {"product", product},
                    {"price", DBs.InAppDB.GetInAppInfo(product).Price}
                    };
                    Analytics.LogEvent(CategoryName, ActionName, LabelName, parameters);
                }
            }
        }

        /// <summary>
        /// Each Metric label logs a transaction with an income and the LogTransactionType member
        /// named like the label.
        /// </summary>
        public class Metric : AnalyticsCategory<Transaction>.AnalyticsAction<Metric>
        {
            public class FreeTrialStarted : AnalyticsCategory<Transaction>.AnalyticsAction<Metric>.AnalyticsLabel<FreeTrialStarted>
            {
                /// <summary>
                /// The income comes from the caller. The five identifier strings go into the
                /// parameters without a product lookup.
                /// </summary>
                public static void LogTransaction(float income, string originalPurchaseDate, string originalTransactionIdentifier, string purchaseDate, string transactionID, string subscriptionExpirationDate)
                {
                    var parameters = new Dictionary<string, object>() {
                    {"originalPurchaseDate", originalPurchaseDate},
                    {"originalTransactionIdentifier", originalTransactionIdentifier},
                    {"purchaseDate", purchaseDate},
                    {"transactionID", transactionID},
                    {"subscriptionExpirationDate", subscriptionExpirationDate}
                    };
                    Analytics.LogTransaction(CategoryName, ActionName, LabelName, income, parameters, CA.CA.LogTransactionType.FreeTrialStarted);
                }
            }
            public class EstimatedRevenueSum : AnalyticsCategory<Transaction>.AnalyticsAction<Metric>.AnalyticsLabel<EstimatedRevenueSum>
            {
                /// <summary>
                /// The only label that sends no parameter dictionary, just the income and the type.
                /// </summary>
                public static void LogTransaction(float income)
                {
                    Analytics.LogTransaction(CategoryName, ActionName, LabelName, income, CA.CA.LogTransactionType.EstimatedRevenueSum);
                }
            }
            public class InapBought : AnalyticsCategory<Transaction>.AnalyticsAction<Metric>.AnalyticsLabel<InapBought>
            {
                /// <summary>
                /// The income is taken from InAppDB as well; the price is looked up twice, once for
                /// the parameters and once as the income argument.
                /// </summary>
                public static void LogTransaction(InAppProduct product)
                {
                    var parameters = new Dictionary<string, object>() {
                        {"product", product},
                        {"price", DBs.InAppDB.GetInAppInfo(product).Price}
                    };
                    Analytics.LogTransaction(CategoryName, ActionName, LabelName, DBs.InAppDB.GetInAppInfo(product).Price, parameters, CA.CA.LogTransactionType.InapBought);
                }
            }

            public class PaidSubscriptionActived : AnalyticsCategory<Transaction>.AnalyticsAction<Metric>.AnalyticsLabel<PaidSubscriptionActived>
            {
                /// <summary>
                /// Same parameter set as FreeTrialStarted; it differs only in the label and in the
                /// transaction type.
                /// </summary>
                public static void LogTransaction(float income, string originalPurchaseDate, string originalTransactionIdentifier, string purchaseDate, string transactionID, string subscriptionExpirationDate)
                {
                    var parameters = new Dictionary<string, object>() {
                    {"originalPurchaseDate", originalPurchaseDate},
                    {"originalTransactionIdentifier", originalTransactionIdentifier},
                    {"purchaseDate", purchaseDate},
                    {"transactionID", transactionID},
                    {"subscriptionExpirationDate", subscriptionExpirationDate}
                    };
                    Analytics.LogTransaction(CategoryName, ActionName, LabelName, income, parameters, CA.CA.LogTransactionType.PaidSubscriptionActived);
                }
            }
        }

        /// <summary>
        /// The Ecpm labels build no dictionary and forward all six values unchanged.
        /// </summary>
        public class Ecpm : AnalyticsCategory<Transaction>.AnalyticsAction<Ecpm>
        {
            public class Interstitial : AnalyticsCategory<Transaction>.AnalyticsAction<Ecpm>.AnalyticsLabel<Interstitial>
            {
                /// <summary>
                /// estimateIncome and incomeToReport are kept as separate values. The two response
                /// codes and random are passed through as given.
                /// </summary>
                public static void LogAdsTransaction(float estimateIncome, float incomeToReport, string countryCode, int herokuHttpResponseCode, int s3HttpResponseCode, float random)
                {
                    Analytics.LogAdsTransaction(CategoryName, ActionName, LabelName, estimateIncome, incomeToReport, countryCode, herokuHttpResponseCode, s3HttpResponseCode, random);
                }
            }
            public class RewardedVideo : AnalyticsCategory<Transaction>.AnalyticsAction<Ecpm>.AnalyticsLabel<RewardedVideo>
            {
                /// <summary>
                /// Identical to Ecpm.Interstitial except for the label.
                /// </summary>
                public static void LogAdsTransaction(float estimateIncome, float incomeToReport, string countryCode, int herokuHttpResponseCode, int s3HttpResponseCode, float random)
                {
                    Analytics.LogAdsTransaction(CategoryName, ActionName, LabelName, estimateIncome, incomeToReport, countryCode, herokuHttpResponseCode, s3HttpResponseCode, random);
                }
            }
        }
    }
}
