/*
 * Stub ad backend that reports no ad as loaded or ready. A rewarded show still hands its callback
 * true at once, and a fullscreen show immediately notifies this GameObject's AdsClosedCallback
 * receivers. ApplicationQuitRequest quits the app; the other calls do nothing.
 */
using System;
using UnityEngine;

namespace JalvoVio.Internal.Ads
{
    public class AdAppleTVImplementation : MonoBehaviour, IAdEvents, IRewardAd
    {
        bool IRewardAd.IsReady => false;
        void IRewardAd.InitializeAndRequest(string id) { }

        void IRewardAd.ShowRewardAd(string placement, Action<bool> onFinishCallback)
        {
            // The callback runs synchronously, before ShowRewardAd returns, with a rewarded result
            // even though IsReady reports false.
            onFinishCallback(true);
        }
        
        void IAdEvents.InitSdk(string intersistialId, string bannerId){}

        bool IAdEvents.IsFullScreenAdLoaded()
        {
            return false;
        }

        bool IAdEvents.IsBannerLoaded()
        {
            return false;
        }

        void IAdEvents.ShowFullscreenAd()
        {
            // Unity's SendMessage calls AdsClosedCallback on every component of this GameObject
            // right away, so the ad counts as shown and closed at once.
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
