/*
 * Defines analytics events as nested static classes, with a category class outermost, an action
 * class inside it, and usually a label class inside that. Each LogEvent method passes the
 * CategoryName, ActionName and, where present, LabelName in scope to Analytics.LogEvent. Some
 * calls add a typed value or a dictionary payload. A caller logs an event with one static call,
 * such as Offers.ComebackBonus.Collected.LogEvent(2), with no instance or setup first. Payload
 * dictionaries are built fresh on each call, so no state is shared between events.
 */
using System.Collections.Generic;

namespace SelbeDor
{
    /// <summary>
    /// Offer events follow a Displayed, Skipped and Collected pattern per offer type, though
    /// several offers define only some of these labels.
    /// </summary>
    public class Offers : CA.AnalyticsCategory<Offers>
    {
        public class ResetBonus : AnalyticsAction<ResetBonus>
        {
            public class Displayed : AnalyticsLabel<Displayed>
            {
                /// <summary>
                /// Passes only the three names and no payload, so every Displayed event for this
                /// offer looks the same.
                /// </summary>
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
            public class Skipped : AnalyticsLabel<Skipped>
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
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
        }

        public class ComebackBonus : AnalyticsAction<ComebackBonus>
        {
            public class Displayed : AnalyticsLabel<Displayed>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
            public class Skipped : AnalyticsLabel<Skipped>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
            public class Collected : AnalyticsLabel<Collected>
            {
                /// <summary>
                /// Passes the count through unchanged under the key "collectedCount", with no range
                /// check here. For example, 2 logs {"collectedCount": 2}, and zero or negative
                /// values are sent as given.
                /// </summary>
                public static void LogEvent(int collectedCount)
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName, new Dictionary<string, object>()
                    {
                        { "collectedCount", collectedCount }
                    });
                }
            }
        }

        public class SpeedupOffer : AnalyticsAction<SpeedupOffer>
        {
            /// <summary>
            /// Values reach analytics as their names through ToString, so renaming a member changes
            /// the logged string, not just the code.
            /// </summary>
            public enum SpeedupClaimType
            {
                Free,
                VideoAd,
                PremiumCurrency,
            }

            public class Displayed : AnalyticsLabel<Displayed>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            public class Skipped : AnalyticsLabel<Skipped>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }

            public class Collected : AnalyticsLabel<Collected>
            {
                /// <summary>
                /// Both keys are always sent, whatever the claim type. For example, (VideoAd, 0)
                /// logs {"claimType": "VideoAd", "premiumCurrencyCost": 0}.
                /// </summary>
                public static void LogEvent(SpeedupClaimType claimType, int premiumCurrencyCost)
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName, new Dictionary<string, object>()
                    {
                        { "claimType", claimType.ToString() },
                        { "premiumCurrencyCost", premiumCurrencyCost }
                    });
                }
            }
        }

        /// <summary>
        /// Unlike the offers above, this action defines no Displayed label, only Skipped and
        /// Collected.
        /// </summary>
        public class AdvanceJumpNow : AnalyticsAction<AdvanceJumpNow>
        {
            public class Skipped : AnalyticsLabel<Skipped>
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
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
        }

        /// <summary>
        /// This action and the three fortune wheel actions below each define only a Collected label
        /// with no payload.
        /// </summary>
        public class GemsStack : AnalyticsAction<GemsStack>
        {
            public class Collected : AnalyticsLabel<Collected>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
        }

        public class ClockAccelerator : AnalyticsAction<ClockAccelerator>
        {
            public class Collected : AnalyticsLabel<Collected>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
        }

        public class FortuneWheelSpin : AnalyticsAction<FortuneWheelSpin>
        {
            public class Collected : AnalyticsLabel<Collected>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
        }

        public class FortuneWheelRespin : AnalyticsAction<FortuneWheelRespin>
        {
            public class Collected : AnalyticsLabel<Collected>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
        }

        public class FortuneWheelAddHours : AnalyticsAction<FortuneWheelAddHours>
        {
            public class Collected : AnalyticsLabel<Collected>
            {
                public static void LogEvent()
                {
                    Analytics.LogEvent(CategoryName, ActionName, LabelName);
                }
            }
        }
    }

    /// <summary>
    /// Player events have no label level: each LogEvent passes only the category and action names
    /// plus an int or a dictionary.
    /// </summary>
    public class PlayerInfo : CA.AnalyticsCategory<PlayerInfo>
    {
        public class Retention : AnalyticsAction<Retention>
        {
            /// <summary>
            /// The count is passed as a plain int argument rather than in a dictionary, so it goes
            /// to a different Analytics.LogEvent overload than the payload events.
            /// </summary>
            public static void LogEvent(int daysCount)
            {
                Analytics.LogEvent(CategoryName, ActionName, daysCount);
            }
        }

        public class SessionTime : AnalyticsAction<SessionTime>
        {
            /// <summary>
            /// No unit conversion happens here, so the value reaches Analytics exactly as the
            /// caller supplies it.
            /// </summary>
            public static void LogEvent(int sessionTime)
            {
                Analytics.LogEvent(CategoryName, ActionName, sessionTime);
            }
        }

        public class Engagement : AnalyticsAction<Engagement>
        {
            public static void LogEvent(int day, int secondsSpentInDay)
            {
                // Both values go into one dictionary. For example, day 3 with 540 seconds logs
                // {"day": 3, "secondsSpentInDay": 540}.
                Analytics.LogEvent(CategoryName, ActionName, new Dictionary<string, object>()
                {
                    { "day", day },
                    { "secondsSpentInDay", secondsSpentInDay }
                });
            }
        }
    }
}
