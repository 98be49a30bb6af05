// Stand-in for the platform's game services (Google Play Games on Android, Game Center on iOS): the player
// is signed in; the saved game is one snapshot kept with its save time in CloudSave.json in the data folder;
// achievements and leaderboards are the platform's own screens, which this player does not have.
using System;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace GameServices
{
    public static class PlatformGameServices
    {
        private sealed class Snapshot
        {
            public DateTime savedAt { get; set; }
            public string data { get; set; }
        }

        private static string FilePath => Path.Combine(Application.persistentDataPath, "CloudSave.json");

        public static bool IsSignedIn => true;

        public static void SignIn() { }

        public static void ShowAchievements() { Debug.Log("GameServices: no achievements screen on this player"); }

        public static void ShowLeaderboards() { Debug.Log("GameServices: no leaderboards screen on this player"); }

        public static bool TryLoadSnapshot(out string data, out DateTime savedAt)
        {
            data = null;
            savedAt = DateTime.MinValue;
            if (!File.Exists(FilePath))
                return false;
            var snapshot = JsonSerializer.Deserialize<Snapshot>(File.ReadAllText(FilePath));
            data = snapshot.data;
            savedAt = snapshot.savedAt;
            return true;
        }

        public static DateTime SaveSnapshot(string data)
        {
            var snapshot = new Snapshot { savedAt = DateTime.UtcNow, data = data };
            File.WriteAllText(FilePath, JsonSerializer.Serialize(snapshot));
            return snapshot.savedAt;
        }
    }
}
