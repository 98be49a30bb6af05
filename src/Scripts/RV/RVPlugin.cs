using System;
using System.Collections;
using System.Threading.Tasks;
using Firebase;
using Firebase.RemoteConfig;
using UnityEngine;

namespace RV
{
    /// Fetches the remote config (Firebase Remote Config) when the game starts and caches it through RVConfig;
    /// ScenesDirector waits for the fetch. Until it ends, the cached config or the defaults are read.
    public class RVPlugin : Singleton<RVPlugin>
    {
        const string FETCH_BLOCKING_TASK = "RVPlugin.FetchRemoteConfig";

        public bool IsInitialized { get; private set; }

        public bool IsPluginDependenciesAvailable { get; private set; }

        /// Remote config fetched and activated in this session
        public bool IsRemoteConfig { get; private set; }

        public bool IsAnyRemoteConfigAvailable
        {
            get { return IsRemoteConfig || RVConfig.IsCachedConfig; }
        }

        protected override void Awakened()
        {
            IsInitialized = true;

            ScenesDirector.BlockingTasks.Add(FETCH_BLOCKING_TASK);
            StartCoroutine(FetchRemoteConfig());
        }

        IEnumerator FetchRemoteConfig()
        {
            Task<DependencyStatus> dependenciesTask = FirebaseApp.CheckAndFixDependenciesAsync();
            yield return new WaitUntil(() => dependenciesTask.IsCompleted);
            IsPluginDependenciesAvailable = dependenciesTask.Result == DependencyStatus.Available;

            if (IsPluginDependenciesAvailable)
            {
                float fetchEndTime = Time.realtimeSinceStartup + RV.DownloadingRemoteDataTimeout;
                Task fetchTask = FirebaseRemoteConfig.FetchAsync(TimeSpan.Zero);
                yield return new WaitUntil(() => fetchTask.IsCompleted || Time.realtimeSinceStartup > fetchEndTime);

                IsRemoteConfig = fetchTask.IsCompleted && FirebaseRemoteConfig.ActivateFetched();
                RVConfig.SaveConfig();
            }

            ScenesDirector.BlockingTasks.Remove(FETCH_BLOCKING_TASK);
        }
    }
}
