/*
 * Wraps IronSource rewarded-video events behind IRewardAd. ShowRewardAd stores the caller's
 * callback, sets rewardStatus to Pending and asks the SDK to show. The SDK's rewarded, closed and
 * show-failed events then move rewardStatus through a small state machine that ends in
 * RewardAndClose, which logs the close and invokes the callback once with whether a reward was
 * earned. A close can arrive before the reward, so a close seen while Pending waits three seconds
 * for one before finishing unrewarded. Availability events only feed analytics counters and logs.
 */
using System;
using UnityEngine;

namespace JalvoVio.Internal.Ads
{
    public class IronSourceRewardAd : MonoBehaviour, IRewardAd
    {
        private Action<bool> onFinishCallback;

        /// <summary>
        /// Count of load failures, capped at 20 and reset to 1 whenever connectivity flips between
        /// online and offline; it is logged with each fetch-failed event.
        /// </summary>
        private int fetchFailedCounter;

        /// <summary>
        /// Progress of one show: Pending after ShowRewardAd, ClosedInvoked when the close came
        /// first, Reward when the reward came first, Finished once RewardAndClose has run.
        /// </summary>
        private enum RewardingStatus
        {
            Pending,
            ClosedInvoked,
            Reward, 
            SkipReward,
            Finished
        }
        
        private RewardingStatus rewardStatus;

        private string errorDesc = String.Empty;

        /// <summary>
        /// Whether the previous load failure happened offline; it starts true, so the first online
        /// failure resets the counter to 1.
        /// </summary>
        private bool lastNoInternet = true;
        
        /// <summary>
        /// Asks the SDK every time; readiness is not cached here.
        /// </summary>
        public bool IsReady => IronSource.Agent.isRewardedVideoAvailable();

        public void InitializeAndRequest(string id)
        {
            return;
        }
        
        /// <summary>
        /// Handlers are attached only while enabled, so a show still pending when the component is
        /// disabled gets no close or reward from these handlers.
        /// </summary>
        private void OnEnable()
        {    
            IronSourceEvents.onRewardedVideoAdOpenedEvent += OnRewardedVideoAdOpenedEvent;
            IronSourceEvents.onRewardedVideoAdClosedEvent += OnRewardedVideoAdClosedEvent;
            IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += VideoAvailabilityChangedEvent;
            IronSourceEvents.onRewardedVideoAdRewardedEvent += OnRewardedVideoAdRewardedEvent;
            IronSourceEvents.onRewardedVideoAdShowFailedEvent += OnRewardedVideoShowFailEvent;
        }

        private void OnDisable()
        {
            IronSourceEvents.onRewardedVideoAdOpenedEvent -= OnRewardedVideoAdOpenedEvent;
            IronSourceEvents.onRewardedVideoAdClosedEvent -= OnRewardedVideoAdClosedEvent;
            IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= VideoAvailabilityChangedEvent;
            IronSourceEvents.onRewardedVideoAdRewardedEvent -= OnRewardedVideoAdRewardedEvent;
            IronSourceEvents.onRewardedVideoAdShowFailedEvent -= OnRewardedVideoShowFailEvent;
        }
        
        private void VideoAvailabilityChangedEvent(bool canShowAd)
        {
            if (canShowAd)
            {
                PerformOnAdLoaded();
            }
            else
            {
                PerformOnAdFailedToLoad();
            }
        }
        
        private void OnRewardedVideoShowFailEvent(IronSourceError error)
        {
            errorDesc = "Code : " +error.getCode()+ "/" + error.getErrorCode() + " desc: " + error.getDescription();
            
            PerformOnAdFailedToShow();
            
            // A failed show is handled as a close: with status Pending it starts the three-second
            // wait, which then finishes unrewarded.
            PerformOnAdClosed();
        }

        private void OnRewardedVideoAdOpenedEvent()
        {
            PerformOnAdOpening();
        }

        // The user completed to watch the video, and should be rewarded.
        private void OnRewardedVideoAdRewardedEvent(IronSourcePlacement placement)
        {
            PerformOnAdRewarded();
        }
        
        // The rewarded video ad was closed.
        private void OnRewardedVideoAdClosedEvent()
        {
            PerformOnAdClosed();
        }

        private void LoadAd()
        {
            return;
        }

        public void ShowRewardAd(string placement, Action<bool> onFinishCallback)
        {
            // When not ready, the callback gets false synchronously and the SDK is not asked to
            // show.
            if (IsReady)
            {
                // Replaces any earlier stored callback; RewardAndClose clears it after one
                // invocation.
                this.onFinishCallback = onFinishCallback;
                
                SelbeDor.MediationTest.IronSource_Rewarded.ShowVideo.LogEvent(Singleton<NetworkChecker>.Instance.p_isConnectedToInternet ? 1 : 0);
                
                // Reset before showing, so this show's events start from Pending rather than from
                // the Finished state of an earlier show.
                rewardStatus = RewardingStatus.Pending;
                IronSource.Agent.showRewardedVideo();
            }
            else
            {
                onFinishCallback(false);
            }
        }
        
        private System.Collections.IEnumerator EmergencyCloseIfNeeded(float duration)
        {
            float t = 0;
            
            // Uses unscaled frame time, so the wait runs even with Time.timeScale at 0; with
            // duration 3, t reaches 1 after about three real seconds.
            while (t < 1f)
            {
                t += Time.unscaledDeltaTime / duration;
                
                yield return 0;
            }
            
            // Only a status still at ClosedInvoked finishes unrewarded; a reward that came in
            // meanwhile has already set it to Finished.
            if (rewardStatus == RewardingStatus.ClosedInvoked)
            {
                Debug.LogError("RewardSonic: emergency Close invoked");
                RewardAndClose(false);
            }
        }

        private void PerformOnAdFailedToShow()
        {
			SelbeDor.MediationTest.IronSource_Rewarded.ShowFailed.LogEvent(Singleton<NetworkChecker>.Instance.p_isConnectedToInternet ? 1 : 0);
            Debug.Log("RewardSonic: AdFailedToShow " + errorDesc);
        }

        private void PerformOnAdLoaded()
        {
			SelbeDor.MediationTest.IronSource_Rewarded.Loaded.LogEvent(Singleton<NetworkChecker>.Instance.p_isConnectedToInternet ? 1 : 0);
                        Debug.Log("RewardSonic: OnAdLoaded");
        }

        private void PerformOnAdFailedToLoad()
        {
            // Example: three online failures log 1, 2, 3; the next failure offline logs 1;
            // twenty-five failures in a row without a connectivity flip log 20 from the twentieth
            // onward.
            if (fetchFailedCounter < 20)
            {
                fetchFailedCounter++;
            }
            
            if (Singleton<NetworkChecker>.Instance.p_isConnectedToInternet)
            {
                if (lastNoInternet)
                    fetchFailedCounter = 1;
                
                lastNoInternet = false;
                SelbeDor.MediationTest.IronSource_Rewarded.FetchFailed.LogEvent(fetchFailedCounter);
            }
            else
            {
                if (!lastNoInternet)
                    fetchFailedCounter = 1;
                
                lastNoInternet = true;
                SelbeDor.MediationTest.IronSource_Rewarded.FetchFailedNoInternet.LogEvent(fetchFailedCounter);
            }

            Debug.Log("RewardSonic: OnAdFailedToLoad");
        }

        private void PerformOnAdOpening()
        {
			Debug.Log("RewardSonic: OnAdOpening");
        }

        private void PerformOnAdStarted()
        {
                        Debug.Log("RewardSonic: OnAdStarted");
        }

        // is called both before AdRewarded and after it, so we delay it
        private void PerformOnAdClosed()
        {
            // Pending means no reward yet, so it waits up to 3 s for one. Otherwise it finishes at
            // once: a stored Reward grants, while a second close (ClosedInvoked or Finished)
            // passes false, and with the callback already cleared only the analytics event is
            // logged.
            if (rewardStatus == RewardingStatus.Pending)
            {
                rewardStatus = RewardingStatus.ClosedInvoked;
                    
                this.StartCoroutine(EmergencyCloseIfNeeded(3f));
            }
            else
            {
                RewardAndClose(rewardStatus == RewardingStatus.Reward);
            }
        }
        
        private void PerformOnAdRewarded()
        {
            // A reward after the close finishes rewarded at once; the waiting coroutine then sees
            // Finished and does nothing.
            if (rewardStatus == RewardingStatus.ClosedInvoked)
            {
                RewardAndClose(true);
            }
            else
            {
                rewardStatus = RewardingStatus.Reward;
                Debug.Log("RewardSonic: I got OnAdRewarded");
            }
        }

        private void RewardAndClose(bool isRewarded)
        {
            // Set first, so the waiting coroutine and later events cannot complete this show a
            // second time.
            rewardStatus = RewardingStatus.Finished;
                
			SelbeDor.MediationTest.IronSource_Rewarded.Closed.LogEvent(Singleton<NetworkChecker>.Instance.p_isConnectedToInternet ? 1 : 0);
            
            if (this.onFinishCallback != null)
            {
                this.onFinishCallback(isRewarded);
                // Cleared after the call, so a repeated close cannot reward twice.
                this.onFinishCallback = null;
            }
        }

        private void PerformOnAdLeavingApplication()
        {
			Debug.Log("RewardSonic: OnAdLeavingApplication");
        }
    }
}
