// Stand-in for Firebase Analytics: accepts the user id, events and the collection switch and sends nothing.
namespace Firebase.Analytics
{
    public class Parameter
    {
        public Parameter(string parameterName, string parameterValue) { }
    }

    public static class FirebaseAnalytics
    {
        public const string ParameterCurrency = "currency";
        public const string ParameterValue = "value";

        public static void SetUserId(string userId) { }
        public static void SetAnalyticsCollectionEnabled(bool enabled) { }
        public static void LogEvent(string name) { }
        public static void LogEvent(string name, params Parameter[] parameters) { }
    }
}
