/*
 * Remote-config values: each property or method asks RVAccess for a key, with a default written as
 * a string whatever the result's type, and nothing is cached here, so every read goes to RVAccess
 * again.
 */
using System.Collections.Generic;

namespace RV
{
    /// The remote values the game reads: from the remote config through RVAccess, else the default here.
    /// Server addresses point at the local stand-in for the game's servers.
    public static class RV
    {
        /// <summary>
        /// Base of the default service URLs below; a remote value for one of those keys replaces
        /// the whole URL, not just this base.
        /// </summary>
        const string SERVER_URL = "http://127.0.0.1:38080/";

        /// <summary>
        /// Defaults for PremiumProductCost; a product without an entry here throws
        /// KeyNotFoundException.
        /// </summary>
        static readonly Dictionary<PremiumShopProduct, string> PREMIUM_PRODUCT_DEFAULT_COSTS = new Dictionary<PremiumShopProduct, string>
        {
            { PremiumShopProduct.ExtraEngineers, "50" },
            { PremiumShopProduct.PocketBooster, "30" },
            { PremiumShopProduct.TimeSkipper, "40" }
        };

        // seconds
        public static float DownloadingRemoteDataTimeout => RVAccess.GetValue("DownloadingRemoteDataTimeout", "5");

        // seconds
        public static int AdsFreeTimeAfterAppInstalled => RVAccess.GetValue("AdsFreeTimeAfterAppInstalled", "300");
        public static int AdsFreeTimeAfterAppStarted => RVAccess.GetValue("AdsFreeTimeAfterAppStarted", "60");
        public static int AdsFreeTimeAfterLastInterstitialShowed => RVAccess.GetValue("AdsFreeTimeAfterLastInterstitialShowed", "60");

        /// <summary>
        /// Off unless the remote config turns it on.
        /// </summary>
        public static bool EnableDebugConsole => RVAccess.GetValue("EnableDebugConsole", "false");

        public static double EngineersCountForTutorialStep => RVAccess.GetValue("EngineersCountForTutorialStep", "1");

        public static int GemsStackPremiumCashAmountToAdd => RVAccess.GetValue("GemsStackPremiumCashAmountToAdd", "5");

        /// <summary>
        /// Charged by UIWriterImpl.TrySkipVideoWithCurrency; defaults to 5.
        /// </summary>
        public static int VideoSkipPremiumCashCost => RVAccess.GetValue("VideoSkipPremiumCashCost", "5");

        public static int PremiumProductCost(PremiumShopProduct product)
        {
            // The key is the prefix plus the enum name, e.g. PremiumProductCost_PocketBooster with
            // default 30.
            return RVAccess.GetValue("PremiumProductCost_" + product, PREMIUM_PRODUCT_DEFAULT_COSTS[product]);
        }

        // days
        public static int TimeSkipperDaysToSkip => RVAccess.GetValue("TimeSkipperDaysToSkip", "1");

        // minutes
        public static double ClockAcceleratorMinutesToSkip => RVAccess.GetValue("ClockAcceleratorMinutesToSkip", "30");

        // "variationIndex-weight;..."
        public static string ExperimentWeights => RVAccess.GetValue("ExperimentWeights", "0-100");

        /// <summary>
        /// Three independent defaults, 100, 20 and 1000; nothing here checks how they relate.
        /// </summary>
        public static int MicroAnalyticsMaxEventsInPack => RVAccess.GetValue("MicroAnalyticsMaxEventsInPack", "100");
        public static int MicroAnalyticsSendEventsThreshold => RVAccess.GetValue("MicroAnalyticsSendEventsThreshold", "20");
        public static int MicroAnalyticsMaxEventsInQueueBeforeDrop => RVAccess.GetValue("MicroAnalyticsMaxEventsInQueueBeforeDrop", "1000");
        // seconds
        public static int MicroAnalyticsSendTimeSpan => RVAccess.GetValue("MicroAnalyticsSendTimeSpan", "30");

        /// <summary>
        /// Both default to 1 and are read separately.
        /// </summary>
        public static float EcpmStaticGlobalModifier => RVAccess.GetValue("EcpmStaticGlobalModifier", "1");
        public static float EcpmRewardedGlobalModifier => RVAccess.GetValue("EcpmRewardedGlobalModifier", "1");

        /// <summary>
        /// Each default is SERVER_URL plus a path, so changing the base moves all six.
        /// </summary>
        public static string MicroAnalyticsURL => RVAccess.GetValue("MicroAnalyticsURL", SERVER_URL + "microanalytics");
        public static string CountryURL => RVAccess.GetValue("CountryURL", SERVER_URL + "country.json");
        public static string BaseEcpmURL => RVAccess.GetValue("BaseEcpmURL", SERVER_URL + "ecpm");
        public static string NotificationAssetsURL => RVAccess.GetValue("NotificationAssetsURL", SERVER_URL + "notifications");
        public static string PrivacyPolicyUrl => RVAccess.GetValue("PrivacyPolicyUrl", SERVER_URL + "privacy.html");
        public static string TermsOfServiceUrl => RVAccess.GetValue("TermsOfServiceUrl", SERVER_URL + "terms.html");
    }
}
