/*
 * Declares one nested class per game milestone. Each class has a parameterless static LogEvent
 * that hands a lambda to the inherited TryReportOneTimeEvent. When that lambda is invoked, it
 * sends the CategoryName and ActionName pair to Analytics.LogEvent. Whether and how often the
 * lambda runs is decided by TryReportOneTimeEvent, not by anything in this file. Every nested
 * class passes itself as the type argument of AnalyticsAction, and Milestones does the same with
 * its own base. Callers need no instance and no setup here; for example, they call
 * Milestones.AppStarted.LogEvent().
 */
namespace SelbeDor
{
    /// <summary>
    /// Milestones names itself as the type argument of CA.AnalyticsCategory, so any static members
    /// of that closed base type are separate from those of other types built on the same generic
    /// base. Milestones adds no members of its own; it only groups the nested action classes below.
    /// </summary>
    public class Milestones : CA.AnalyticsCategory<Milestones>
    {
        /// <summary>
        /// Every action below follows this same shape. To add one, copy a block and change the
        /// class name and the type argument in its base list together. The inherited calls resolve
        /// through AnalyticsAction of that argument, so a stale argument would tie the new class to
        /// another class's base.
        /// </summary>
        public class AppStarted : AnalyticsAction<AppStarted>
        {
            /// <summary>
            /// Takes no parameters and returns nothing, so nothing the caller knows at that moment
            /// reaches the event. The only data sent is the two names.
            /// </summary>
            public static void LogEvent()
            {
                // The report is wrapped in a lambda instead of being made directly, which leaves
                // it to TryReportOneTimeEvent whether the call runs at all. A caller cannot tell
                // from this method whether an event was actually sent.
                TryReportOneTimeEvent(() =>
                {
                    // CategoryName and ActionName are used unqualified, so they resolve to static
                    // members visible from this nested class, either through its own base or
                    // through the enclosing Milestones. The lambda captures no locals or instance
                    // state.
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        /// <summary>
        /// GameStarted is a different type from AppStarted, so the two go through different closed
        /// AnalyticsAction bases. Nothing in this file makes reporting one affect the other.
        /// </summary>
        public class GameStarted : AnalyticsAction<GameStarted>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        /// <summary>
        /// The user and cloud skip cases are two distinct classes, and a caller picks the one that
        /// matches the source of the skip. Nothing here makes them exclusive, so both can be called
        /// in one run.
        /// </summary>
        public class TutorialSkippedByUser : AnalyticsAction<TutorialSkippedByUser>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        public class TutorialSkippedByCloud : AnalyticsAction<TutorialSkippedByCloud>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        /// <summary>
        /// Tutorial steps are split into separate Started and Ended classes. Nothing in this file
        /// links a pair or checks their order; any such check would have to sit in
        /// TryReportOneTimeEvent or in the callers.
        /// </summary>
        public class TutorialBuyPlaneStarted : AnalyticsAction<TutorialBuyPlaneStarted>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        public class TutorialBuyPlaneEnded : AnalyticsAction<TutorialBuyPlaneEnded>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        public class TutorialUpgradePlaneStarted : AnalyticsAction<TutorialUpgradePlaneStarted>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        public class TutorialUpgradePlaneEnded : AnalyticsAction<TutorialUpgradePlaneEnded>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        /// <summary>
        /// The fortune wheel tutorial has a middle step, TabOpened, between Started and Ended. That
        /// step is its own class and is handed to the wrapper on its own.
        /// </summary>
        public class TutorialFortuneWheelStarted : AnalyticsAction<TutorialFortuneWheelStarted>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        public class TutorialFortuneWheelTabOpened : AnalyticsAction<TutorialFortuneWheelTabOpened>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        public class TutorialFortuneWheelEnded : AnalyticsAction<TutorialFortuneWheelEnded>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        /// <summary>
        /// The researches tutorial repeats the three-step Started, TabOpened, Ended pattern, and so
        /// does the reset tutorial further down.
        /// </summary>
        public class TutorialResearchesStarted : AnalyticsAction<TutorialResearchesStarted>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        public class TutorialResearchesTabOpened : AnalyticsAction<TutorialResearchesTabOpened>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        public class TutorialResearchesEnded : AnalyticsAction<TutorialResearchesEnded>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        /// <summary>
        /// The tutorial classes spell the word Speedup, while the later non-tutorial classes spell
        /// it SpeedUp. These are distinct types, so a call must use the exact spelling.
        /// </summary>
        public class TutorialSpeedupStarted : AnalyticsAction<TutorialSpeedupStarted>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        public class TutorialSpeedupEnded : AnalyticsAction<TutorialSpeedupEnded>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        /// <summary>
        /// The store tutorial steps are interleaved with TutorialSpeedupPopupOpened in declaration
        /// order. That order has no runtime meaning, because each class is independent.
        /// </summary>
        public class TutorialStoreStarted : AnalyticsAction<TutorialStoreStarted>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        public class TutorialSpeedupPopupOpened : AnalyticsAction<TutorialSpeedupPopupOpened>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        public class TutorialStoreShopTabOpened : AnalyticsAction<TutorialStoreShopTabOpened>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        public class TutorialStoreEnded : AnalyticsAction<TutorialStoreEnded>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        /// <summary>
        /// The reset tutorial adds a fourth class, TutorialResetResetedByUser, alongside Started,
        /// TabOpened and Ended.
        /// </summary>
        public class TutorialResetStarted : AnalyticsAction<TutorialResetStarted>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        public class TutorialResetTabOpened : AnalyticsAction<TutorialResetTabOpened>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        public class TutorialResetEnded : AnalyticsAction<TutorialResetEnded>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        public class TutorialResetResetedByUser : AnalyticsAction<TutorialResetResetedByUser>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        public class TutorialAdvanceStarted : AnalyticsAction<TutorialAdvanceStarted>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        public class TutorialAdvanceEnded : AnalyticsAction<TutorialAdvanceEnded>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        /// <summary>
        /// Nothing here calls TutorialFinished from TutorialEndingEnded or the reverse. Each of the
        /// three ending-related classes must be logged by its own caller.
        /// </summary>
        public class TutorialEndingStarted : AnalyticsAction<TutorialEndingStarted>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        public class TutorialEndingEnded : AnalyticsAction<TutorialEndingEnded>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        public class TutorialFinished : AnalyticsAction<TutorialFinished>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        /// <summary>
        /// EulaShowed and EulaAccepted are unrelated types to this code, so an acceptance can be
        /// handed to the wrapper without a prior showing.
        /// </summary>
        public class EulaShowed : AnalyticsAction<EulaShowed>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        public class EulaAccepted : AnalyticsAction<EulaAccepted>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        /// <summary>
        /// FortuneWheelSpin, FortuneWheelRespin and FortuneWheelAddHours use the same wrapper as
        /// the tutorial steps. A spin done many times is handed to TryReportOneTimeEvent each time,
        /// and that method decides how many reports result.
        /// </summary>
        public class FortuneWheelSpin : AnalyticsAction<FortuneWheelSpin>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        public class FortuneWheelRespin : AnalyticsAction<FortuneWheelRespin>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        public class FortuneWheelAddHours : AnalyticsAction<FortuneWheelAddHours>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        /// <summary>
        /// SettingsOpened holds no state of its own, so calling LogEvent from several places needs
        /// no guard in this file. Any de-duplication lives in the inherited wrapper.
        /// </summary>
        public class SettingsOpened : AnalyticsAction<SettingsOpened>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        /// <summary>
        /// The new multiplier value is not sent, because LogEvent takes no arguments.
        /// </summary>
        public class BuyingMultiplierChanged : AnalyticsAction<BuyingMultiplierChanged>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        public class SpeedUpClickedByUser : AnalyticsAction<SpeedUpClickedByUser>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        /// <summary>
        /// The free and video speed-up collections are separate classes, so the caller chooses by
        /// how the speed-up was collected.
        /// </summary>
        public class SpeedUpCollectedByUserFree : AnalyticsAction<SpeedUpCollectedByUserFree>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        public class SpeedUpCollectedByUserVideo : AnalyticsAction<SpeedUpCollectedByUserVideo>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        public class DailyGiftCollectedByUser : AnalyticsAction<DailyGiftCollectedByUser>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        public class GemsStackCollectedByUser : AnalyticsAction<GemsStackCollectedByUser>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        /// <summary>
        /// MusicDisabled and SFXDisabled have no matching enabled classes here, so turning sound
        /// back on is not reported by this file.
        /// </summary>
        public class MusicDisabled : AnalyticsAction<MusicDisabled>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }
        
        public class SFXDisabled : AnalyticsAction<SFXDisabled>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }

        /// <summary>
        /// The chosen language is not part of the event; only the fact of a change is passed to the
        /// wrapper.
        /// </summary>
        public class LanguageChanged : AnalyticsAction<LanguageChanged>
        {
            public static void LogEvent()
            {
                TryReportOneTimeEvent(() =>
                {
                    // Traced end to end, Milestones.LanguageChanged.LogEvent() passes this lambda
                    // to TryReportOneTimeEvent on AnalyticsAction<LanguageChanged>. If that method
                    // invokes the lambda, this line runs with whatever values CategoryName and
                    // ActionName hold.
                    Analytics.LogEvent(CategoryName, ActionName);
                });
            }
        }
    }
}
