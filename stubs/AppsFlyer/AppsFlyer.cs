// Stand-in for the AppsFlyer SDK: accepts its keys, ids and events and sends nothing.
using System.Collections.Generic;

public static class AppsFlyer
{
    public static void setCustomerUserID(string id) { }
    public static void setAppsFlyerKey(string key) { }
    public static void setAppID(string appleAppId) { }
    public static void init(string devKey, string callbackObject) { }
    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues) { }
    public static void trackEvent(string eventName, string eventValue) { }
}
