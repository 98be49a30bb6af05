/*
 * Forwards calls to Unity Analytics. Each LogEvent is sent as the single custom event
 * "standardEvent", with the whole dictionary, "category" included, as its parameters.
 * SetUserProperty sends a one-entry "userProperty" event. Init, BeforeQuit and both transaction
 * methods do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

using CA;

public class AnalyticsAdapter_UnityAnalytics : UnityEngine.MonoBehaviour, IAnalyticsAdapter
{
	void IAnalyticsAdapter.Init() { }

	void IAnalyticsAdapter.SetUserID(string userID)
	{
		Analytics.SetUserId(userID);
	}

	void IAnalyticsAdapter.SetUserProperty(string name, object value) 
	{
        var customParams = new Dictionary<string, object>();
        customParams.Add(name, value);
        Analytics.CustomEvent("userProperty", customParams);
	}

	private const string standardEventName = "standardEvent";
	void IAnalyticsAdapter.LogEvent(Dictionary<string, object> parameters)
    {

        var result = Analytics.CustomEvent(standardEventName, parameters);
        // A result other than Ok only logs a warning. The event is not retried or cached.
        if (result != AnalyticsResult.Ok) {
            Debug.LogWarning("UnityAnalyticsError. AnalyticsResult: " + result);
        }
    }

    void IAnalyticsAdapter.LogAdsTransaction(float estimatedIncome, Dictionary<string, object> customParams)
	{
	}

	void IAnalyticsAdapter.FlushEvents() 
	{
        Analytics.FlushEvents();
	}

	void IAnalyticsAdapter.BeforeQuit() { }

	void IAnalyticsAdapter.SetOptOut(bool optOut) 
	{
		Analytics.limitUserTracking = optOut;
	}

	void IAnalyticsAdapter.LogTransaction(float income, Dictionary<string, object> customParams, CA.CA.LogTransactionType transactionType)
	{
	}
}
