// Stand-in for Firebase Remote Config: nothing is fetched, so there are no remote keys and the game keeps its defaults.
using System.Collections.Generic;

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
    }
}
