/*
 * Wraps PlatformGameServices in two nested objects. SaveGameInstance only reports sign-in, while
 * RankingInstance adds sign-in and the achievement and leaderboard screens. Both are created once
 * with the singleton and handed out through get-only properties.
 */
using GameServices;

namespace JalvoVio
{
    /// <summary>
    /// The player's game-services account: its saved games and its rankings (achievements, leaderboards)
    /// </summary>
    public class RankingCloudAdapter : Singleton<RankingCloudAdapter>
    {
        public class SaveGameInstance
        {
            public bool p_IsAuthenticated => PlatformGameServices.IsSignedIn;
        }

        public class RankingInstance
        {
            /// <summary>
            /// Reads the same sign-in state as SaveGameInstance, so the two always agree.
            /// </summary>
            public bool p_IsAuthenticated => PlatformGameServices.IsSignedIn;

            public void Login()
            {
                PlatformGameServices.SignIn();
            }

            public void ShowAchievements()
            {
                PlatformGameServices.ShowAchievements();
            }

            public void ShowLeaderboards()
            {
                PlatformGameServices.ShowLeaderboards();
            }
        }

        public SaveGameInstance p_saveGameInstance { get; } = new SaveGameInstance();

        public RankingInstance p_rankingInstance { get; } = new RankingInstance();
    }
}
