/*
 * Defines game-progress analytics events as nested types whose static LogEvent methods forward to
 * Analytics.LogEvent with the category and action names that the generic base types supply for
 * each nested type.
 */
using System.Collections.Generic;

namespace SelbeDor
{
    public class GameInfo : CA.AnalyticsCategory<GameInfo>
    {
        public class AdvanceToNextEra : CA.AnalyticsCategory<GameInfo>.AnalyticsAction<AdvanceToNextEra>
        {
            public static void LogEvent(int worldOrder)
            {
                // The era index is sent as a named value under the key "worldOrder" rather than as
                // a label, so a call with 3 logs a dictionary with the single entry worldOrder =
                // 3.
                var eventValues = new Dictionary<string, object>()
                {
                    { "worldOrder", worldOrder }
                };
                Analytics.LogEvent(CategoryName, ActionName, eventValues);
            }
        }



        public class DailyGiftCollected : CA.AnalyticsCategory<GameInfo>.AnalyticsAction<DailyGiftCollected>
        {
            // Occurs when the user collects a gift from the daily gift box.
            public static void LogEvent()
            {
                Analytics.LogEvent(CategoryName, ActionName);
            }
        }
    }
}
