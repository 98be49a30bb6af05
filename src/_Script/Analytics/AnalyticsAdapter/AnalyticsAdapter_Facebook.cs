/*
 * Forwards the game's analytics calls to the Facebook SDK. Init and every resume from pause
 * activate the app, and initialise the SDK first if it is not ready yet. Until the SDK is
 * initialised, LogEvent keeps only the latest parameter dictionary, which the FB.Init callback
 * then replays. Events are named by their "category" entry, and the other entries go as
 * parameters. Transactions are logged under a standard Facebook event name picked by transaction
 * type.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using CA;

public class AnalyticsAdapter_Facebook : MonoBehaviour, IAnalyticsAdapter
{
    void IAnalyticsAdapter.Init()
    {
        FacebookAnalyticsActivate();
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // Activation runs only on resume (pauseStatus false), not when the app goes to the
        // background.
        if (pauseStatus == false) 
        {
            FacebookAnalyticsActivate();
        }
    }

    private void FacebookAnalyticsActivate()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            // Once the SDK is ready the callback activates the app and replays the one cached
            // event. It then clears the cache so the event is not sent again on a later init.
            FB.Init(() => {FB.ActivateApp(); if (cachedParameters != null) {((IAnalyticsAdapter) this).LogEvent(cachedParameters); cachedParameters = null;}}, null);
        }
    }

    void IAnalyticsAdapter.SetUserID(string userID)
    {
    }

    void IAnalyticsAdapter.SetUserProperty(string name, object value)
    {

    }

    /// <summary>
    /// Holds only the most recent dictionary logged before init. Each earlier uninitialised call
    /// overwrites it.
    /// </summary>
    private Dictionary<string, object> cachedParameters = null;

    void IAnalyticsAdapter.LogEvent(Dictionary<string, object> parameters)
    {
        if (FB.IsInitialized)
        {
            try {
            // If the dictionary has no "category" key, the indexer throws KeyNotFoundException,
            // which the catch below reports with Debug.LogError.
            string eventName = parameters["category"].ToString();

            // Copies the dictionary so that removing "category" does not change the caller's
            // dictionary.
            Dictionary<string, object> parametersFBFormat = new Dictionary<string, object>(parameters);
            parametersFBFormat.Remove("category");

            FB.LogAppEvent(
                eventName,
                valueToSum: null,
                parameters: parametersFBFormat
                );
            }
            catch (Exception e) {
                Debug.LogError("Facebook catched error:::" + e.Message);
            }
        }
        else
        {
            cachedParameters = parameters;
        }
    }

    void IAnalyticsAdapter.LogAdsTransaction(float incomeToReport, Dictionary<string, object> customParams)
    {
        // Single.Epsilon is the smallest positive float. An income of 0 becomes about 1.4e-45,
        // while a typical income such as 0.25 stays unchanged after rounding.
        incomeToReport += Single.Epsilon;

        Debug.Log("ReportedIncomeDoFacebook " + incomeToReport );

        ((IAnalyticsAdapter)this).LogEvent(customParams);

        // Sends the adjusted income as the summed value of a separate event with USD currency,
        // after the caller's own event.
        FB.LogAppEvent(
            "fb_mobile_content_view",
            incomeToReport,
            new Dictionary<string, object> {
                {"fb_currency", "USD"}
            });
    }

    void IAnalyticsAdapter.FlushEvents()
    {

    }

    void IAnalyticsAdapter.BeforeQuit()
    {

    }

    void IAnalyticsAdapter.SetOptOut(bool optOut)
    {
        FB.LimitAppEventUsage = optOut;
    }
    
    void IAnalyticsAdapter.LogTransaction(float income, Dictionary<string, object> customParams, CA.CA.LogTransactionType transactionType)
    {
        string fbTransactionName = "";
        Dictionary<string, object> conversionParamsWithCurrency = new Dictionary<string, object> {
            {"fb_currency", "USD" }
        };
        // An unlisted transaction type logs an error and is still sent, under the name "BAD".
        switch(transactionType) {
            case CA.CA.LogTransactionType.EstimatedRevenueSum:
                fbTransactionName = "fb_mobile_purchase";
                break;
            case CA.CA.LogTransactionType.FreeTrialStarted:
                fbTransactionName = "fb_mobile_add_to_cart";
                break;
            case CA.CA.LogTransactionType.InapBought:
                fbTransactionName = "fb_mobile_spent_credits";
                break;
            case CA.CA.LogTransactionType.PaidSubscriptionActived:
                fbTransactionName = "fb_mobile_initiated_checkout";
                break;
            default:
                fbTransactionName = "BAD";
                Debug.LogError("Error: Bad State");
                break;
        }
        FB.LogAppEvent(
            fbTransactionName,
            income,
            null
            );
    }

}
