/*
 * Defines two analytics actions nested in the Other category. Each has a static LogEvent, so
 * callers need no instance, and it forwards the category name, the action's own name and one
 * numeric value to Analytics.LogEvent.
 */
namespace SelbeDor
{
    // Events of the game's own machinery: the analytics queue and the start's waiting.
    public class Other : CA.AnalyticsCategory<Other>
    {
        public class MicroAnalyticsEventsDropped : AnalyticsAction<MicroAnalyticsEventsDropped>
        {
            public static void LogEvent(int droppedEventsCount)
            {
                Analytics.LogEvent(CategoryName, ActionName, droppedEventsCount);
            }
        }

        public class ScenesDirectorBlockingTasksTimeout : AnalyticsAction<ScenesDirectorBlockingTasksTimeout>
        {
            public static void LogEvent(float maxWaitTime)
            {
                Analytics.LogEvent(CategoryName, ActionName, maxWaitTime);
            }
        }
    }
}
