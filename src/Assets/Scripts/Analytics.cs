/*
 * Defines analytics events as nested classes: a category class holds action classes, which may
 * hold label classes. Each innermost class has a static LogEvent that passes its inherited
 * CategoryName, ActionName and, where present, LabelName to Analytics.LogEvent. A caller picks an
 * event by its type path, such as Speedup.SpeedupVideo.Collected.LogEvent(), so the event is
 * chosen by where the class sits rather than by string arguments. Events with data pack it into a
 * new Dictionary keyed by literal strings. The shown methods keep no state, so they can be called
 * in any order.
 */
using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace SelbeDor
{
    /// <summary>
    /// Each class passes its own type to its generic base, so every category, action and label
    /// closes that base over a distinct type. The names it logs are reached through that base.
    /// </summary>
    public class PremiumCurrency : CA.AnalyticsCategory<PremiumCurrency>
    {
        public class Earned : AnalyticsAction<Earned>
        {
            /// <summary>
            /// Sends ammount as given, with no sign or range check, so zero or negative values are
            /// recorded unchanged. A null source goes into the dictionary as a null value.
            /// </summary>
            public static void LogEvent(int ammount, string source)
            {
                // Keys are literal strings, so renaming the C# parameter does not change the key
                // that is sent. Only editing the string does.
                var parameters = new Dictionary<string, object> {{"ammount", ammount}, {"source", source}};
                Analytics.LogEvent(CategoryName, ActionName, parameters);

            }
        }

        /// <summary>
        /// Sends the same two keys as Earned. Only the enclosing action class tells a spend from an
        /// earn.
        /// </summary>
        public class Spent: AnalyticsAction<Spent>
        {
            public static void LogEvent(int ammount, string source)
            {
                var parameters = new Dictionary<string, object> { { "ammount", ammount }, { "source", source } };
                Analytics.LogEvent(CategoryName, ActionName, parameters);

            }
        }

        public class BalancingBecauseBalanceWasNegative : AnalyticsAction<BalancingBecauseBalanceWasNegative>
        {
            /// <summary>
            /// Unlike Earned and Spent, this event carries only the amount, with no source key.
            /// </summary>
            public static void LogEvent(int ammount)
            {
                var parameters = new Dictionary<string, object> { { "ammount", ammount } };
                Analytics.LogEvent(CategoryName, ActionName, parameters);

            }

        }
    } 
    
    /// <summary>
    /// OnAppStarted and Delayed hold the same four labels, and Delayed adds FailedOnTutorialEnd.
    /// Labels with the same name under different actions are distinct types.
    /// </summary>
    public class RVAnalytics : CA.AnalyticsCategory<RVAnalytics>
    {
        public class OnAppStarted : AnalyticsAction<OnAppStarted>
        {
            public class Success : AnalyticsLabel<Success>
            {
                /// <summary>
                /// fetchTime is recorded under the key fetchTime exactly as the caller passes it.
                /// No unit is applied here.
                /// </summary>
                public static void LogEvent(int fetchTime)
                {
                    var parameters = new Dictionary<string, object> {{"fetchTime", fetchTime}};
                    // This is the four-argument overload, which adds LabelName after the category
                    // and action.
                    Analytics.LogEvent(CategoryName,ActionName, LabelName, parameters);
                }
            }
            public class FailedOnFetch : AnalyticsLabel<FailedOnFetch>
            {
                public static void LogEvent(string lastFetchFailureReason)
                {
                    var parameters = new Dictionary<string, object> {{"lastFetchFailureReason", lastFetchFailureReason}};
                    Analytics.LogEvent(CategoryName,ActionName, LabelName, parameters);
                }
            }
            public class FailedOnActivate : AnalyticsLabel<FailedOnActivate>
            {
                /// <summary>
                /// Uses the same key, lastFetchFailureReason, as FailedOnFetch, so the two events
                /// differ only by label and not by parameter key.
                /// </summary>
                public static void LogEvent(string lastFetchFailureReason)
                {
                    var parameters = new Dictionary<string, object> {{"lastFetchFailureReason", lastFetchFailureReason}};
                    Analytics.LogEvent(CategoryName,ActionName, LabelName, parameters);
                }
            }
            public class FailedOnTimeout : AnalyticsLabel<FailedOnTimeout>
            {
                public static void LogEvent()
                {
                    // This event has no data, so it calls the three-argument overload without a
                    // dictionary.
                    Analytics.LogEvent(CategoryName,ActionName,LabelName);
                }
            }
        }
        
        public class Delayed : AnalyticsAction<Delayed>
        {
            public class Success : AnalyticsLabel<Success>
            {
                public static void LogEvent(int fetchTime)
                {
                    var parameters = new Dictionary<string, object> {{"fetchTime", fetchTime}};
                    Analytics.LogEvent(CategoryName,ActionName,LabelName, parameters);
                }
            }
            public class FailedOnFetch : AnalyticsLabel<FailedOnFetch>
            {
                public static void LogEvent(string lastFetchFailureReason)
                {
                    var parameters = new Dictionary<string, object> {{"lastFetchFailureReason", lastFetchFailureReason}};
                    Analytics.LogEvent(CategoryName,ActionName,LabelName, parameters);
                }
            }
            public class FailedOnActivate : AnalyticsLabel<FailedOnActivate>
            {
                public static void LogEvent(string lastFetchFailureReason)
                {
                    var parameters = new Dictionary<string, object> {{"lastFetchFailureReason", lastFetchFailureReason}};
                    Analytics.LogEvent(CategoryName,ActionName,LabelName, parameters);
                }
            }
            public class FailedOnTimeout : AnalyticsLabel<FailedOnTimeout>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName,ActionName,LabelName);
                }
            }
            /// <summary>
            /// Only Delayed has this label. OnAppStarted has no counterpart.
            /// </summary>
            public class FailedOnTutorialEnd : AnalyticsLabel<FailedOnTutorialEnd>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName,ActionName,LabelName);
                }
            }
        }
    }
    
    /// <summary>
    /// SpeedupFree and SpeedupVideo hold the same five parameterless labels. The enclosing action
    /// is the only thing that separates, for example, a free Collected from a video Collected.
    /// </summary>
    public class Speedup : CA.AnalyticsCategory<Speedup>
    {
        public class SpeedupFree : AnalyticsAction<SpeedupFree>
        {
            public class DisplayedClock : AnalyticsLabel<DisplayedClock>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName,ActionName,LabelName);
                }
            }

            public class DisplayedPopup : AnalyticsLabel<DisplayedPopup>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            public class Collected : AnalyticsLabel<Collected>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName,ActionName,LabelName);
                }
            }
            
            public class SkippedClock : AnalyticsLabel<SkippedClock>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName,ActionName,LabelName);
                }
            }

            public class SkippedPopup : AnalyticsLabel<SkippedPopup>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName,ActionName,LabelName);
                }
            }
        }
        
        public class SpeedupVideo : AnalyticsAction<SpeedupVideo>
        {
            public class DisplayedClock : AnalyticsLabel<DisplayedClock>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName,ActionName,LabelName);
                }
            }

            public class DisplayedPopup : AnalyticsLabel<DisplayedPopup>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            public class Collected : AnalyticsLabel<Collected>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName,ActionName,LabelName);
                }
            }
            
            public class SkippedClock : AnalyticsLabel<SkippedClock>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName,ActionName,LabelName);
                }
            }

            public class SkippedPopup : AnalyticsLabel<SkippedPopup>
            {
                public static void LogEvent()
                {
                    // Every Speedup label uses the three-argument overload. Adding data would mean
                    // building a dictionary, as the RVAnalytics labels do.
                    Analytics.LogEvent(CategoryName,ActionName,LabelName);
                }
            }
        }
    }
}
