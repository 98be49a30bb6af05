// Stand-in for UnityEngine.Analytics (Unity Analytics): it accepts the user id, events and settings it is given, answers Ok, and sends nothing.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

    public static class Analytics
    {
        public static bool limitUserTracking { get; set; }

        public static AnalyticsResult SetUserId(string userId) { return AnalyticsResult.Ok; }
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData) { return AnalyticsResult.Ok; }
        public static AnalyticsResult FlushEvents() { return AnalyticsResult.Ok; }
    }
}
