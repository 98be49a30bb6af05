/*
 * Defines ad-mediation analytics events, with one action type per ad network and ad format, each
 * holding label types whose static LogEvent methods forward the category, action and label names
 * to Analytics.LogEvent. A caller picks an event by naming its nested type path, for example
 * MediationTest.Tapdaq_Rewarded.Closed.LogEvent(value), and nothing here keeps state between
 * calls. Labels send one of three payloads: none, a float passed straight through, or a dictionary
 * holding a fetch failure count under the key "fetchFailedCount". Interstitial and rewarded
 * actions share several label names, while banner actions only record availability and clicks.
 */
using System.Collections.Generic;

namespace SelbeDor
{

    /// <summary>
    /// The category passes itself as the generic argument, so members such as CategoryName used by
    /// the nested labels resolve against the base type closed over MediationTest.
    /// </summary>
    public class MediationTest : CA.AnalyticsCategory<MediationTest>
    {
        /// <summary>
        /// Labels with the same name under different actions, such as Closed here and under
        /// Tapdaq_Interstitial, are separate types. Each one closes AnalyticsLabel over itself, so
        /// the static members of that generic base are kept per label and do not collide.
        /// </summary>
        public class IronSource_Interstitial : CA.AnalyticsCategory<MediationTest>.AnalyticsAction<IronSource_Interstitial>
        {

            public class Closed : AnalyticsLabel<Closed>
            {
                public static void LogEvent()
                {
                    // Carries no payload, so the event is identified only by its category, action
                    // and label names.
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            public class Clicked : AnalyticsLabel<Clicked>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            public class ShowAd : AnalyticsLabel<ShowAd>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            public class ShowAdFailed : AnalyticsLabel<ShowAdFailed>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            public class Fetched : AnalyticsLabel<Fetched>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            public class FetchFailed : AnalyticsLabel<FetchFailed>
            {
                /// <summary>
                /// The count is wrapped in a dictionary rather than passed as the float value that
                /// rewarded labels use, so it arrives as a named parameter. Every fetch-failure
                /// label in this category uses this same key.
                /// </summary>
                public static void LogEvent(int fetchFailedCount)
                {
                    var eventValues = new Dictionary<string, object>()
                    {
                        { "fetchFailedCount", fetchFailedCount }
                    };

                    Analytics.LogEvent(CategoryName, ActionName, LabelName, eventValues);
                }
            }

            //this event occurs if Ad was not loaded and player has no internet continection
            public class FetchFailedNoInternet : AnalyticsLabel<FetchFailedNoInternet>
            {
                /// <summary>
                /// Builds the same payload as FetchFailed, and only the label separates a failure
                /// without internet from other fetch failures, so the caller decides which of the
                /// two to log.
                /// </summary>
                public static void LogEvent(int fetchFailedCount)
                {
                    var eventValues = new Dictionary<string, object>()
                    {
                        { "fetchFailedCount", fetchFailedCount }
                    };

                    Analytics.LogEvent(CategoryName, ActionName, LabelName, eventValues);
                }
            }
        }


        /// <summary>
        /// The show, fail, close and load labels take a float that is forwarded as the event's
        /// single numeric value instead of a dictionary; the code here does not define what the
        /// number measures.
        /// </summary>
        public class IronSource_Rewarded : CA.AnalyticsCategory<MediationTest>.AnalyticsAction<IronSource_Rewarded>
        {
            public class ShowVideo : AnalyticsLabel<ShowVideo>
            {
                public static void LogEvent( float value)
                {
                    // The value is forwarded unchanged, so a call with 0 still logs an event, with
                    // value 0.
                    Analytics.LogEvent(CategoryName, ActionName, LabelName, value);
                }
            }  

            public class ShowFailed : AnalyticsLabel<ShowFailed>
            {
                public static void LogEvent(float value)
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName, value);
                }
            }

            public class Closed : AnalyticsLabel<Closed>
            {
                public static void LogEvent( float value)
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName, value);
                }
            }

            public class Loaded : AnalyticsLabel<Loaded>
            {
                public static void LogEvent(float value)
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName, value);
                }
            }

            public class FetchFailed : AnalyticsLabel<FetchFailed>
            {
                /// <summary>
                /// Unlike the neighbouring float labels, this one takes an int and reports it
                /// inside a dictionary; a call with 3 logs one entry, fetchFailedCount = 3.
                /// </summary>
                public static void LogEvent(int fetchFailedCount)
                {
                    var eventValues = new Dictionary<string, object>()
                    {
                        { "fetchFailedCount", fetchFailedCount }
                    };

                    Analytics.LogEvent(CategoryName, ActionName, LabelName, eventValues);
                }
            }

            //this event occurs if Ad was not loaded and player has no internet continection
            public class FetchFailedNoInternet : AnalyticsLabel<FetchFailedNoInternet>
            {
                /// <summary>
                /// Produces the same dictionary as FetchFailed above; only the label marks the
                /// no-internet case.
                /// </summary>
                public static void LogEvent(int fetchFailedCount)
                {
                    var eventValues = new Dictionary<string, object>()
                    {
                        { "fetchFailedCount", fetchFailedCount }
                    };

                    Analytics.LogEvent(CategoryName, ActionName, LabelName, eventValues);
                }
            }

            public class Clicked : AnalyticsLabel<Clicked>
            {
                /// <summary>
                /// Clicked is the only rewarded label here that sends no payload.
                /// </summary>
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
        }


        /// <summary>
        /// Banner actions record only availability in the session and clicks, and both labels are
        /// sent without payload.
        /// </summary>
        public class IronSource_Banner : CA.AnalyticsCategory<MediationTest>.AnalyticsAction<IronSource_Banner>
        {
            public class AvailableInSession : AnalyticsLabel<AvailableInSession>
            {
                public static void LogEvent()
                {
                    // No count or value is attached, so repeated calls are separate, identical
                    // events.
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            public class Clicked : AnalyticsLabel<Clicked>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
        }


        /// <summary>
        /// Has the same seven label names and payload shapes as IronSource_Interstitial, so events
        /// from the two networks differ only in their action name.
        /// </summary>
        public class Tapdaq_Interstitial : CA.AnalyticsCategory<MediationTest>.AnalyticsAction<Tapdaq_Interstitial>
        {

            public class Closed : AnalyticsLabel<Closed>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }


            public class Clicked : AnalyticsLabel<Clicked>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            public class ShowAd : AnalyticsLabel<ShowAd>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }


            public class ShowAdFailed : AnalyticsLabel<ShowAdFailed>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }


            public class Fetched : AnalyticsLabel<Fetched>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }


            public class FetchFailed : AnalyticsLabel<FetchFailed>
            {
                /// <summary>
                /// The parameter is named fetchFailedCounter here, but the dictionary key stays
                /// "fetchFailedCount", the same key the IronSource labels use.
                /// </summary>
                public static void LogEvent(int fetchFailedCounter)
                {
                    var eventValues = new Dictionary<string, object>()
                    {
                        { "fetchFailedCount", fetchFailedCounter }
                    };

                    Analytics.LogEvent(CategoryName, ActionName, LabelName, eventValues);
                }
            }

            //this event occurs if Ad was not loaded and player has no internet continection
            public class FetchFailedNoInternet : AnalyticsLabel<FetchFailedNoInternet>
            {
                /// <summary>
                /// Same payload as FetchFailed; only the label records that the device had no
                /// internet.
                /// </summary>
                public static void LogEvent(int fetchFailedCounter)
                {
                    var eventValues = new Dictionary<string, object>()
                    {
                        { "fetchFailedCount", fetchFailedCounter }
                    };

                    Analytics.LogEvent(CategoryName, ActionName, LabelName, eventValues);
                }
            }
        }

        /// <summary>
        /// Has the same labels and payload shapes as IronSource_Rewarded, with float values for
        /// show, fail, close and load and a dictionary count for fetch failures.
        /// </summary>
        public class Tapdaq_Rewarded : CA.AnalyticsCategory<MediationTest>.AnalyticsAction<Tapdaq_Rewarded>
        {
            public class ShowVideo : AnalyticsLabel<ShowVideo>
            {
                public static void LogEvent(float value)
                {
                    // The float goes to the same Analytics.LogEvent overload that the IronSource
                    // rewarded labels use.
                    Analytics.LogEvent(CategoryName, ActionName, LabelName, value);
                }
            }

            public class ShowFailed : AnalyticsLabel<ShowFailed>
            {
                public static void LogEvent(float value)
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName, value);
                }
            }

            public class Closed : AnalyticsLabel<Closed>
            {
                public static void LogEvent(float value)
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName, value);
                }
            }

            public class Loaded : AnalyticsLabel<Loaded>
            {
                public static void LogEvent(float value)
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName, value);
                }
            }

            public class FetchFailed : AnalyticsLabel<FetchFailed>
            {
                public static void LogEvent(int fetchFailedCounter)
                {
                    var eventValues = new Dictionary<string, object>()
                    {
                        { "fetchFailedCount", fetchFailedCounter }
                    };

                    // A call with 2 logs one entry, fetchFailedCount = 2, matching the FetchFailed
                    // labels of the other actions.
                    Analytics.LogEvent(CategoryName, ActionName, LabelName, eventValues);
                }
            }

            //this event occurs if Ad was not loaded and player has no internet continection
            public class FetchFailedNoInternet : AnalyticsLabel<FetchFailedNoInternet>
            {
                /// <summary>
                /// Identical payload to FetchFailed above; the label alone marks the no-internet
                /// case.
                /// </summary>
                public static void LogEvent(int fetchFailedCounter)
                {
                    var eventValues = new Dictionary<string, object>()
                    {
                        { "fetchFailedCount", fetchFailedCounter }
                    };

                    Analytics.LogEvent(CategoryName, ActionName, LabelName, eventValues);
                }
            }

            public class Clicked : AnalyticsLabel<Clicked>
            {
                public static void LogEvent()
                {
                    // Sends no payload, in the same way as the IronSource rewarded Clicked label.
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
        }


        /// <summary>
        /// Carries the same two payload-free labels as IronSource_Banner, under this network's own
        /// action name.
        /// </summary>
        public class Tapdaq_Banner : CA.AnalyticsCategory<MediationTest>.AnalyticsAction<Tapdaq_Banner>
        {
            public class AvailableInSession : AnalyticsLabel<AvailableInSession>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            public class Clicked : AnalyticsLabel<Clicked>
            {
                public static void LogEvent()
                {
                    // Sends only the three names, so clicks on this banner are counted by number
                    // of events.
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
        }


    }

}
