/*
 * Passes each analytics call to a MicroAnalytics component that Init adds to this GameObject.
 * Every other method dereferences that field, so Init must run first. Both transaction methods
 * ignore the income and type and log only the custom parameters as an ordinary event.
 */
using System.Collections.Generic;

using CA.MicroAnalytics;

public class AnalyticsAdapter_MicroAnalytics : UnityEngine.MonoBehaviour, IAnalyticsAdapter
{
	/// <summary>
	/// The field has the same name as its type and is assigned only in Init.
	/// </summary>
	private CA.MicroAnalytics.MicroAnalytics MicroAnalytics;

	void IAnalyticsAdapter.Init()
	{
		MicroAnalytics = gameObject.AddComponent<CA.MicroAnalytics.MicroAnalytics>();
		MicroAnalytics.Init();
	}

	void IAnalyticsAdapter.SetUserID(string userID)
	{
		MicroAnalytics.SetUserID(userID);
	}

	void IAnalyticsAdapter.SetUserProperty(string name, object value) {
		MicroAnalytics.SetUserProperty(name, value);
	}

	void IAnalyticsAdapter.LogEvent(Dictionary<string, object> parameters) {
		MicroAnalytics.LogEvent(parameters);
	}

	void IAnalyticsAdapter.FlushEvents() {
		MicroAnalytics.FlushEvents();
	}

	void IAnalyticsAdapter.LogAdsTransaction(float estimatedIncome, Dictionary<string, object> customParams)
	{
		MicroAnalytics.LogEvent(customParams);
	}

	void IAnalyticsAdapter.LogTransaction(float income, Dictionary<string, object> customParams, CA.CA.LogTransactionType transactionType)
	{
		MicroAnalytics.LogEvent(customParams);
	}

	void IAnalyticsAdapter.BeforeQuit() {
        MicroAnalytics.BeforeQuit();
	}

	void IAnalyticsAdapter.SetOptOut(bool optOut) {
		MicroAnalytics.SetOptOut(optOut);
	}
}
