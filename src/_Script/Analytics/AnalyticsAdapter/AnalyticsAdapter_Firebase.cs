/*
 * Forwards analytics calls to Firebase, but only while RVPlugin reports its dependencies
 * available. Init starts a stopwatch and a coroutine, which logs the init event once five seconds
 * have passed. LogEvent takes its event name from the "category" entry and turns the other entries
 * into string Parameters through GetFirebaseParameters. Ads transactions log the caller's event
 * and then an "ecommerce_purchase" event with value and USD currency.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Firebase.Analytics;
using UnityEngine;
using CA;

public class AnalyticsAdapter_Firebase : MonoBehaviour, IAnalyticsAdapter
{
    private const string INIT_EVENT_NAME = "CYLETIX_INIT";  
    private const string STANDARD_EVENT_NAME = "standardEvent";

   	private const float INIT_DELAY = 5f;

    /// <summary>
    /// Created and started in Init. InitCoroutine reads it, so the coroutine must not run before
    /// Init.
    /// </summary>
    private Stopwatch stopwatch;

	void IAnalyticsAdapter.Init()
	{
		stopwatch = new Stopwatch();
        stopwatch.Start();

		StartCoroutine(InitCoroutine());
	}

	void IAnalyticsAdapter.SetUserID(string userID)
	{
		if (Singleton<RV.RVPlugin>.Instance.IsPluginDependenciesAvailable) {
    		FirebaseAnalytics.SetUserId(userID);
        }
	}

	void IAnalyticsAdapter.SetUserProperty(string name, object value) {
    }

	void IAnalyticsAdapter.LogEvent(Dictionary<string, object> parameters)
    {
        if (Singleton<RV.RVPlugin>.Instance.IsPluginDependenciesAvailable) {
            try {
                Dictionary<string, object> parametersForFirebase = new Dictionary<string, object>(parameters);

                // Events with no "category" entry are dropped without a log. Any exception thrown
                // below is swallowed by the empty catch.
                if (parametersForFirebase.ContainsKey("category"))
                {
                    string eventName = parametersForFirebase["category"].ToString();
                    parametersForFirebase.Remove("category");

                    FirebaseAnalytics.LogEvent(eventName, GetFirebaseParameters(parametersForFirebase));
                }
            }
            catch (Exception)
            {
            }
        }
    }

	void IAnalyticsAdapter.LogAdsTransaction(float incomeToReport, Dictionary<string, object> customParams)
    {
        if (Singleton<RV.RVPlugin>.Instance.IsPluginDependenciesAvailable) {
            // Makes a zero income report as 0.0001; for example, 0.5 becomes 0.5001.
            incomeToReport += 0.0001f;
            Dictionary <string, object> parametersForFirebase = 
                new Dictionary<string, object>() { 
                    {FirebaseAnalytics.ParameterValue, Convert.ToDouble(incomeToReport)},
                    {FirebaseAnalytics.ParameterCurrency, "USD"}
                 };

            ((IAnalyticsAdapter)this).LogEvent(customParams);
            FirebaseAnalytics.LogEvent("ecommerce_purchase", GetFirebaseParameters(parametersForFirebase));
        }
	}

	void IAnalyticsAdapter.FlushEvents() { }

	void IAnalyticsAdapter.BeforeQuit() 
	{
	}

	void IAnalyticsAdapter.SetOptOut(bool optOut)
	{
		if (Singleton<RV.RVPlugin>.Instance.IsPluginDependenciesAvailable) {
			FirebaseAnalytics.SetAnalyticsCollectionEnabled(!optOut);
		}
	}

	void IAnalyticsAdapter.LogTransaction(float income, Dictionary<string, object> customParams, CA.CA.LogTransactionType transactionType) 
	{

	}

	/// <summary>
	/// Builds an array sized to the entry count and fills it in enumeration order, with each value
	/// converted by ToString. A null value throws NullReferenceException here.
	/// </summary>
	private Parameter[] GetFirebaseParameters(Dictionary<string, object> parameters)
    {
        var keyValuePairs = parameters.GetEnumerator();

        var firebaseParameters = new Parameter[parameters.Count];

        var i = 0;
        while (keyValuePairs.MoveNext()) {
            firebaseParameters[i] = new Parameter(keyValuePairs.Current.Key, keyValuePairs.Current.Value.ToString());
            i++;
        }

        return firebaseParameters;
    }

    private IEnumerator InitCoroutine()
    {
    	// Yields once per frame until the stopwatch passes INIT_DELAY. The event is then logged if
    	// the dependency check still passes at that moment.
    	while (stopwatch.Elapsed.TotalSeconds < INIT_DELAY)
    	{
    		yield return null;
    	}

		if (Singleton<RV.RVPlugin>.Instance.IsPluginDependenciesAvailable) {
    	    FirebaseAnalytics.LogEvent (INIT_EVENT_NAME);
        }
    }
}
