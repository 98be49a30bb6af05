// Stand-in for UnityEngine.PlayerPrefs: typed keys kept in memory and written to one file,
// PlayerPrefs.json under Application.persistentDataPath, on Save, on pause and on quit.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> s_values;
        private static string s_loadedFrom;

        /// <summary>
        /// Unity keeps prefs in the platform's own store, such as the registry on Windows, a plist
        /// on macOS or shared preferences on Android, not in a file under persistentDataPath.
        /// </summary>
        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Dictionary<string, object> Values
        {
            get
            {
                if (s_values != null && s_loadedFrom == FilePath)
                    return s_values;
                s_loadedFrom = FilePath;
                s_values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                {
                    using var doc = JsonDocument.Parse(File.ReadAllText(FilePath));
                    foreach (var p in doc.RootElement.EnumerateObject())
                    {
                        string v = p.Value[1].GetString();
                        s_values[p.Name] = p.Value[0].GetString() switch
                        {
                            "i" => int.Parse(v, System.Globalization.CultureInfo.InvariantCulture),
                            "f" => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture),
                            _ => v
                        };
                    }
                }
                return s_values;
            }
        }

        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }

        public static void Save()
        {
            var data = new Dictionary<string, string[]>();
            foreach (var p in Values)
            {
                string kind = p.Value is int ? "i" : p.Value is float ? "f" : "s";
                data[p.Key] = new[] { kind, System.Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture) };
            }
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(data));
        }
    }
}
