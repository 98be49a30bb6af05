using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace RV
{
    public class RVConfig
    {
        const string CONFIG_FILE = "RVConfig.dat";
        const string CONFIG_KEY = "CONFIG_KEY";
        const string CONFIG_PAIR_KEY = "CONFIG_PAIR_KEY";
        const string CONFIG_PAIR_KEY_KEY = "CONFIG_PAIR_KEY_KEY";
        const string CONFIG_PAIR_VALUE_KEY = "CONFIG_PAIR_VALUE_KEY";

        static Dictionary<string, string> cachedConfig = new Dictionary<string, string>();
        static bool isImported = false;

        public static bool IsCachedConfig
        {
            get { return FileExists(); }
        }

        public static void SaveConfig()
        {
            if (Singleton<RVPlugin>.Instance.IsRemoteConfig)
            {
                cachedConfig = new Dictionary<string, string>();
                foreach (string key in Firebase.RemoteConfig.FirebaseRemoteConfig.Keys)
                {
                    var value = Firebase.RemoteConfig.FirebaseRemoteConfig.GetValue(key, null);
                    cachedConfig.Add(key, value.StringValue);
                }

                Export();
            }
        }

        public static string GetValue(string key)
        {
            if (!isImported)
            {
                Import();
            }

            string value;
            if (!cachedConfig.TryGetValue(key, out value))
            {
                Debug.LogError("RVConfig. Bad key/missing value!");
            }

            return value;
        }

        #region Import/Export

        static void Export()
        {
            //экспортируем в JSON
            SimpleJSON.JSONClass node = new SimpleJSON.JSONClass();
            node[CONFIG_KEY] = new SimpleJSON.JSONArray();

            foreach (string key in cachedConfig.Keys)
            {
                node[CONFIG_KEY].AsArray.Add(ParseToJson(key));
            }

            string path = CommonMethods.CombinePaths(Application.persistentDataPath, CONFIG_FILE);
            File.WriteAllText(path, node.ToString());
        }

        static void Import()
        {
            if (FileExists())
            {
                string path = CommonMethods.CombinePaths(Application.persistentDataPath, CONFIG_FILE);
                var node = SimpleJSON.JSON.Parse(File.ReadAllText(path));

                if (node != null)
                {
                    cachedConfig = new Dictionary<string, string>();

                    for (int i = 0; i < node[CONFIG_KEY].AsArray.Count; i++)
                    {
                        string key = node[CONFIG_KEY][i][CONFIG_PAIR_KEY_KEY];
                        string value = node[CONFIG_KEY][i][CONFIG_PAIR_VALUE_KEY];
                        cachedConfig.Add(key, value);
                    }
                }

                isImported = true;
            }
        }
        
        static SimpleJSON.JSONNode ParseToJson(string key) {
            SimpleJSON.JSONNode element = new SimpleJSON.JSONClass();

            element[CONFIG_PAIR_KEY_KEY] = key;
            element[CONFIG_PAIR_VALUE_KEY] = cachedConfig[key];

            return element;
        }

        static bool FileExists()
        {
            string path = Path.Combine(Application.persistentDataPath, CONFIG_FILE);
            return File.Exists(path);
        }

        #endregion
    }
}
