// Stand-in for Firebase Remote Config: the published values (the console's page) are a JSON object of
// key -> string in RemoteConfig.json in the data folder. A fetch reads that file; activating it makes the
// values read the ones served. With no file nothing is fetched, and the game keeps its cached or default values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase.RemoteConfig
{
    public struct ConfigValue
    {
        internal string value;

        public string StringValue => value ?? "";
    }

    public static class FirebaseRemoteConfig
    {
        private static Dictionary<string, string> s_fetched;
        private static Dictionary<string, string> s_active = new Dictionary<string, string>();

        public static IEnumerable<string> Keys => s_active.Keys;

        public static ConfigValue GetValue(string key, string ns)
        {
            s_active.TryGetValue(key, out string value);
            return new ConfigValue { value = value };
        }

        // the fetch reads the published values, if any are published
        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            string path = Path.Combine(Application.persistentDataPath, "RemoteConfig.json");
            s_fetched = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : null;
            return Task.CompletedTask;
        }

        // true only when a fetched config was made active
        public static bool ActivateFetched()
        {
            if (s_fetched == null)
                return false;
            s_active = s_fetched;
            s_fetched = null;
            return true;
        }
    }
}
