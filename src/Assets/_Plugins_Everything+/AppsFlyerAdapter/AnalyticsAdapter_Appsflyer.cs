/*
 * Reports ad revenue and purchase transactions to AppsFlyer through the IAnalyticsAdapter
 * interface. Unity's Start sets the customer user ID, configures the SDK and then sets
 * isInitialized. Both logging methods do nothing until that flag is set. On Android they send a
 * rich event with currency, revenue and quantity, and on other platforms a plain event carrying
 * only the revenue string. The other interface members are empty, so this adapter ignores user
 * properties, generic events, flushing and opt-out.
 */
using System.Collections.Generic;
using CA;
using UnityEngine;

public class AnalyticsAdapter_Appsflyer : MonoBehaviour, IAnalyticsAdapter
{
    /// <summary>
    /// Set only at the end of Start, so transactions logged before Start has run are dropped rather
    /// than queued.
    /// </summary>
    private bool isInitialized;

    void IAnalyticsAdapter.Init()
    {
    }

    private void Start()
    {

            AppsFlyer.setCustomerUserID(CommonMethods.GetUserID());
            AppsFlyer.setAppsFlyerKey ("YOUR_APPSFLYER_DEV_KEY");
            AppsFlyer.setAppID ("YOUR_APPSFLYER_APP_ID");
            AppsFlyer.init ("YOUR_APPSFLYER_DEV_KEY", "AppsFlyerTrackerCallbacks");

            isInitialized = true;
        
    }

    void IAnalyticsAdapter.SetUserID(string userID)
    {
    }

    void IAnalyticsAdapter.SetUserProperty(string name, object value)
    {
    }

    void IAnalyticsAdapter.LogEvent(Dictionary<string, object> parameters)
    {
    }

    void IAnalyticsAdapter.FlushEvents()
    {
    }

    void IAnalyticsAdapter.BeforeQuit()
    {
    }

    void IAnalyticsAdapter.SetOptOut(bool optOut)
    {
    }

    void IAnalyticsAdapter.LogAdsTransaction(float incomeToReport, Dictionary<string, object> customParams)
    {
        if (isInitialized)
        {
            if (PlatformRecognition.IsAndroidDevice)
            {
                string eventName = "Ads";
            
                Dictionary<string, string> eventValues = new Dictionary<string, string>();
                eventValues.Add("af_currency", "USD"); 
                // Revenue is formatted with IndependentCultureInfo. The quantity is always "1", so
                // each call reports a single transaction.
                eventValues.Add("af_revenue", incomeToReport.ToString(CommonGetters.IndependentCultureInfo));
                eventValues.Add("af_quantity", "1");
            
                AppsFlyer.trackRichEvent (eventName, eventValues);
            }
            else
            {
                AppsFlyer.trackEvent("Ads", incomeToReport.ToString(CommonGetters.IndependentCultureInfo)); 
            }
        }
    }

    void IAnalyticsAdapter.LogTransaction(float income, Dictionary<string, object> customParams, CA.CA.LogTransactionType transactionType)
    {
        if (isInitialized)
        {
            if (PlatformRecognition.IsAndroidDevice)
            {
                // The event name is the enum member's name, so each transaction type becomes its
                // own AppsFlyer event.
                string eventName = transactionType.ToString();
            
                Dictionary<string, string> eventValues = new Dictionary<string, string>();
                eventValues.Add("af_currency", "USD");
                eventValues.Add("af_revenue", income.ToString(CommonGetters.IndependentCultureInfo));
                eventValues.Add("af_quantity", "1");
            
                AppsFlyer.trackRichEvent (eventName, eventValues);
            }
            else
            {
                // This path sends only the revenue value, without the USD currency or quantity
                // fields that the Android path adds.
                AppsFlyer.trackEvent(transactionType.ToString(), income.ToString(CommonGetters.IndependentCultureInfo)); 
            }
        }
    }
}
