/*
 * Simulated ad backend that calls no ad SDK: fullscreen and banner ads always report loaded, and
 * only rewarded ads change readiness. Each ShowRewardAd passes the callback the result of
 * CommonMethods.RandomBool(0.75f), then sets readiness from a second such call. A coroutine
 * started in Awake polls once a second and restores readiness after it has been false for over a
 * minute, measured with LandaTia.Now.
 */
using System;
using System.Collections;
using UnityEngine;

namespace JalvoVio.Internal.Ads
{
    public class AdDummyImplementation : MonoBehaviour, IAdEvents, IRewardAd
    {
        private bool rewardAdReady = true;
        /// <summary>
        /// Time of the last readiness change; the coroutine measures its one-minute cooldown from
        /// this value.
        /// </summary>
        private DateTime lastTimeRewardAdReadySet = LandaTia.Now;
        
        private void Awake()
        {
            // Restamps the time at Awake, so the cooldown counts from component start rather than
            // from field initialization.
            SetRewardAdReady(true);
            StartCoroutine(SimulateRewardedAdLoading());
        }

        private IEnumerator SimulateRewardedAdLoading()
        {
            while (true)
            {
                yield return new WaitForSeconds(1f);

                if (!rewardAdReady)
                {
                    // Example: if readiness went false at time T, the first one-second poll after
                    // T plus 60 s sets it true, so it recovers up to about a second past the
                    // minute.
                    if ((LandaTia.Now - lastTimeRewardAdReadySet).TotalMinutes > 1)
                    {
                        SetRewardAdReady(true);
                    }
                }
            }
        }

        private void SetRewardAdReady(bool value)
        {
            rewardAdReady = value;
            lastTimeRewardAdReadySet = LandaTia.Now;
        }

        bool IRewardAd.IsReady => rewardAdReady;
        
        void IRewardAd.InitializeAndRequest(String id) { }

        void IRewardAd.ShowRewardAd(string placement, Action<bool> onFinishCallback)
        {
            onFinishCallback(CommonMethods.RandomBool(0.75f));
            
            // Readiness is rolled after the callback, so code inside the callback still sees
            // IsReady true.
            SetRewardAdReady(CommonMethods.RandomBool(0.75f));
        }
        
        void IAdEvents.InitSdk(string intersistialId, string bannerId){}

        bool IAdEvents.IsFullScreenAdLoaded()
        {
            return true;
        }

        bool IAdEvents.IsBannerLoaded()
        {
            return true;
        }

        void IAdEvents.ShowFullscreenAd()
        {
            SendMessage("AdsClosedCallback");
        }

        void IAdEvents.ShowBannerAd(){}
        
        void IAdEvents.HideBannerAd(){}
        
        void IAdEvents.RequestInterstitial(){}
        
        void IAdEvents.RequestBanner() {}
        
        void IAdEvents.ApplicationQuitRequest()
        {
            Application.Quit();
        }
        
        void IAdEvents.SetConsent(bool isConsentGiven)
        {
            
        }
    }
}
