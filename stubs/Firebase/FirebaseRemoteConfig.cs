// Stand-in for Firebase Remote Config: nothing is fetched, so there are no remote keys and the game keeps its defaults.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Firebase.RemoteConfig
{
    public struct ConfigValue
    {
        public string StringValue => "";
    }

    public static class FirebaseRemoteConfig
    {
        public static IEnumerable<string> Keys => new string[0];

        public static ConfigValue GetValue(string key, string ns) { return new ConfigValue(); }

        // the fetch ends at once and brings nothing
        public static Task FetchAsync(TimeSpan cacheExpiration) { return Task.CompletedTask; }

        // true only when a fetched config was made active; nothing was fetched
        public static bool ActivateFetched() { return false; }
    }
}
