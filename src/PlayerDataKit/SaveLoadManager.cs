using System;
using GameServices;
using UnityEngine;

namespace Core
{
    /// <summary>
    /// The game state in the platform's saved game: the snapshot is loaded at start; saving over a snapshot
    /// another device saved since this one last synced first merges the two (ResolveCloudConflict).
    /// </summary>
    public abstract class SaveLoadManager<T> : MonoBehaviour where T : SaveLoadManager<T>
    {
        private const string LAST_SYNC_TIME_KEY = "SaveLoadManager.LastSyncTime";

        public static T Instance { get; private set; }

        private void Awake()
        {
            Instance = (T)this;
            Awakened();
        }

        protected virtual void Awakened()
        {
        }

        // The signed-in player's saved game is opened at start (a new one is empty) and handed to the game.
        private void Start()
        {
            if (!PlatformGameServices.IsSignedIn)
                return;

            PlatformGameServices.TryLoadSnapshot(out string snapshot, out DateTime savedAt);
            SetLastSyncTime(savedAt);
            GameStateLoadedFromCloud(snapshot ?? string.Empty);
        }

        protected void SaveGameState(string data)
        {
            if (!PlatformGameServices.IsSignedIn)
                return;

            if (PlatformGameServices.TryLoadSnapshot(out string snapshot, out DateTime savedAt) && IsNewerThanLastSync(savedAt))
            {
                data = ResolveCloudConflict(snapshot, data);
                GameStateLoadedFromCloud(data);
            }
            SetLastSyncTime(PlatformGameServices.SaveSnapshot(data));
        }

        protected abstract string ResolveCloudConflict(string newerSnapshot, string olderSnapshot);

        protected abstract void GameStateLoadedFromCloud(string dataFromCloud);

        private bool IsNewerThanLastSync(DateTime savedAt)
        {
            return savedAt > CommonMethods.ReadIndependentDate(PlayerPrefs.GetString(LAST_SYNC_TIME_KEY, DateTime.MinValue.IndependentFormat()));
        }

        private void SetLastSyncTime(DateTime time)
        {
            PlayerPrefs.SetString(LAST_SYNC_TIME_KEY, time.IndependentFormat());
        }
    }
}
