using System.Collections.Generic;

// One analytics service CA reports to (Firebase, Facebook, Unity Analytics, AppsFlyer, MicroAnalytics).
public interface IAnalyticsAdapter
{
    void Init();

    void SetUserID(string userID);

    void SetUserProperty(string name, object value);

    /// <summary>
    /// Events, ad income and purchases each have their own call. Parameter values reach the adapter
    /// as objects of any type.
    /// </summary>
    void LogEvent(Dictionary<string, object> parameters);

    void LogAdsTransaction(float incomeToReport, Dictionary<string, object> customParams);

    void LogTransaction(float income, Dictionary<string, object> customParams, CA.CA.LogTransactionType transactionType);

    void FlushEvents();

    void BeforeQuit();

    void SetOptOut(bool optOut);
}
