/*
 * Decides at startup whether the tutorial should run, then runs an ordered list of TutorialPart
 * objects one after another. Init settles the stored DeviceData.TutorialCompleted flag and the
 * static IsEnable, then starts the tutorial three frames later. Each part reports back through a
 * callback that moves currentPart forward until the list runs out. Both normal completion and a
 * skip end in the same cleanup: the flag is stored, IsEnable is cleared, the cloud handler is
 * removed, and tab locks, scroll input and the multi-buy button are restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelbeDor;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Tutorial
{
    public class TutorialController : MonoBehaviour
    {
        [SerializeField, Required]
        private List<TutorialPart> parts;
        
        /// <summary>
        /// Index of the running part, starting at 0. Only OnPartCompleted moves it forward. Once it
        /// reaches parts.Count the tutorial counts as completed.
        /// </summary>
        private int currentPart;
        /// <summary>
        /// Shared by all instances. It is true only while a tutorial is running: Init sets it, and
        /// completion or a skip clears it.
        /// </summary>
        public static bool IsEnable = false;

        /// <summary>
        /// Stored by Init and used by InitParts and the tab and scroll helpers, so none of those
        /// may run before Init.
        /// </summary>
        private TutorialData data;

        // ReSharper disable once InconsistentNaming
        public event Action OnTutorialStarted = () => { };
        // ReSharper disable once InconsistentNaming
        public event Action OnTutorialEnd = () => { };

        public void Init(TutorialData data)
        {
            this.data = data;
            
            // When no completion flag is stored yet, one is chosen here. An install more than 30
            // seconds old counts as already done; for example, 45 s since install means no
            // tutorial, while 10 s means it runs. With no install time stored, the tutorial runs.
            if (!DeviceData.HasValueTutorialCompleted)
            {
                if (DeviceData.HasValueInstallTime)
                {
                    var installTimeDelta = LandaTia.UtcNow - DeviceData.InstallTime;
                    if (installTimeDelta.TotalSeconds > 30)
                    {
                        DeviceData.TutorialCompleted = true;
                    }
                    else
                    {
                        DeviceData.TutorialCompleted = false;
                    }
                }
                else
                {
                    DeviceData.TutorialCompleted = false;
                }
            }

            // The build setting is checked after the install-time rule, so it overrides that
            // decision.
            if (DBs.BuildSettingsDB.DisableTutorial)
            {
                DeviceData.TutorialCompleted = true;
            }


            IsEnable = !DeviceData.TutorialCompleted;

            // The delayed start reads both data and IsEnable, so both are set before this call.
            this.CallAfterFrames(InitTutorialWithDelay, 3);
        }

        public void ResetCurrentPartStartTime()
        {
            // The bounds check is needed because currentPart equals parts.Count after the last
            // part finishes.
            if (IsEnable && !DeviceData.TutorialCompleted && currentPart >= 0 && currentPart < parts.Count)
            {
                parts[currentPart].ResetStartTime();
            }
        }

        private void InitTutorialWithDelay()
        {
            if (IsEnable)
            {
                InitParts(data);
                StartTutorial();
                StartCurrentPart();

                // The cloud handler is attached only when the tutorial really starts, so cloud
                // progress can cut a running tutorial short.
                PlayerDataCloudBridge.OnCloudLoaded += OnCloudLoaded;
            }
        }

        private void OnDestroy()
        {
            // Detaches from the static event so a destroyed controller is never called back.
            PlayerDataCloudBridge.OnCloudLoaded -= OnCloudLoaded;
        }

        private void InitParts(TutorialData data)
        {
            for (int i = 0; i < parts.Count; i++)
            {
                parts[i].Init(data);
            }
        }

        private void StartTutorial()
        {
            OnTutorialStarted.Invoke();
            PrepareTabsButtonsOnTutorialStart();
        }

        /// <summary>
        /// Forms a loop with OnPartCompleted: each finished part moves the index and calls back in
        /// here. An empty parts list, or a completion flag set elsewhere, ends the tutorial on the
        /// next call.
        /// </summary>
        private void StartCurrentPart()
        {
            if (currentPart < parts.Count && !DeviceData.TutorialCompleted)
            {
                parts[currentPart].StartPart(OnPartCompleted);
            }
            else
            {
                TutorialCompleted();
            }
        }

        private void OnPartCompleted()
        {
            currentPart += 1;
            StartCurrentPart();
        }

        /// <summary>
        /// Only this path logs the finished milestone and raises OnTutorialEnd.
        /// </summary>
        private void TutorialCompleted()
        {
            Milestones.TutorialFinished.LogEvent();
            Debug.Log("Tutorial. TutorialCompleted");
            DeviceData.TutorialCompleted = true;
            IsEnable = false;
            PlayerDataCloudBridge.OnCloudLoaded -= OnCloudLoaded;
            DeactivateAllTutorialChanges();
            OnTutorialEnd.Invoke();
        }

        private void OnCloudLoaded()
        {
            // Skips when the cloud save shows enough engineers to reach the RV.RV threshold, or
            // shows the second world was already seen.
            if (StoredData.CloudData.CommonVariables.Engineers >= RV.RV.EngineersCountForTutorialStep ||
                StoredData.CloudData.CommonVariables.WasSecondWorldSeen)
            {
                SkipTutorial();
                
                Milestones.TutorialSkippedByCloud.LogEvent();
            }
        }

        /// <summary>
        /// Unlike completion, a skip does not raise OnTutorialEnd.
        /// </summary>
        public void SkipTutorial()
        {
            DeviceData.TutorialCompleted = true;
            ForceCloseTutorial();
        }

        private void ForceCloseTutorial()
        {
            Debug.Log("Tutorial. Force close");
            // Every part is closed, not only the current one, and then the shared overlay is
            // closed too.
            for (int i = 0; i < parts.Count; i++)
            {
                parts[i].ForceClosePart();
            }

            DeactivateAllTutorialChanges();
            Singleton<TutorialOverlay>.Instance.ForceClose();
            DeviceData.TutorialCompleted = true;
            IsEnable = false;
            PlayerDataCloudBridge.OnCloudLoaded -= OnCloudLoaded;
        }

        /// <summary>
        /// Unlocks all five tabs and also re-enables scroll input and the multi-buy button.
        /// </summary>
        private void DeactivateAllTutorialChanges()
        {
            data.SetBookmarkLockedState(IdleSpaceUI.BookmarkType.Buildings, false);
            data.SetBookmarkLockedState(IdleSpaceUI.BookmarkType.Engineers, false);
            data.SetBookmarkLockedState(IdleSpaceUI.BookmarkType.FortuneWheel, false);
            data.SetBookmarkLockedState(IdleSpaceUI.BookmarkType.Shop, false);
            data.SetBookmarkLockedState(IdleSpaceUI.BookmarkType.Upgrades, false);

            data.EnableScrollsInput();

            data.MultiBuyButton.SetActive(true);
        }

        private void PrepareTabsButtonsOnTutorialStart()
        {
            // At the start of the tutorial, Buildings is the only tab left unlocked.
            data.SetBookmarkLockedState(IdleSpaceUI.BookmarkType.Buildings, false);
            data.SetBookmarkLockedState(IdleSpaceUI.BookmarkType.Engineers, true);
            data.SetBookmarkLockedState(IdleSpaceUI.BookmarkType.FortuneWheel, true);
            data.SetBookmarkLockedState(IdleSpaceUI.BookmarkType.Shop, true);
            data.SetBookmarkLockedState(IdleSpaceUI.BookmarkType.Upgrades, true);
        }
    }
}
