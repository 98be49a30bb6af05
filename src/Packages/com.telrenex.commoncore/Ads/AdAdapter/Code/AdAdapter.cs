using System;
using SelbeDor;
using JalvoVio.Internal.Ads;
using UnityEngine;

namespace JalvoVio
{
    public class AdAdapter : Singleton<AdAdapter>
    {
        [SerializeField] private string ironSource_Android;
        [SerializeField] private string ironSource_Ios;
        [SerializeField] private bool inputBlockerEnabled = true;
        
        [SerializeField] private GameObject inputBlockerPrefab;
        
        private bool m_isBannerShallShown;
        
        private IAdEvents m_adsInterface;
        private IRewardAd m_rewardAds;
        
        private Action onInterstitalEndedCustomCallback;

        public Action<bool> OnBannerVisible = a => { };

        public Action OnAnyAdStarted = () => { };
        public Action OnAnyAdEnded = () => { };
        
        public Action OnIntersistialStarted = () => { };
        public Action OnIntersistialEnded = () => { };
        
        public Action OnRewardedVideoStarted = () => { };
        public Action<bool> OnRewardedVideoEnded = a => { };

        private bool AllowInterstitials => true;
        
        private bool AllowBanners => false;

        private GameObject inputBlocker;
        
        protected override void Awakened()
        {
            string interstitialsKey = null;
            
            if (DBs.BuildSettingsDB.AdAdapterSettings.adsType == AdAdapterSettings.AdsType.Dummy || PlatformRecognition.IsEditor)
            {
                gameObject.AddComponent<AdDummyImplementation>();
            }
            else if (PlatformRecognition.IsAppleTV)
            {
                gameObject.AddComponent<AdAppleTVImplementation>();
            }
            else if (PlatformRecognition.IsAndroidDevice)
            {
                interstitialsKey = ironSource_Android;
                
                gameObject.AddComponent<IronSourceObject>();
                gameObject.AddComponent<IronSourceRewardAd>();
            }
            else if (PlatformRecognition.IsIOSMobile)
            {
                interstitialsKey = ironSource_Ios;
                
                gameObject.AddComponent<IronSourceObject>();
                gameObject.AddComponent<IronSourceRewardAd>();
            }
            else
            {
                Debug.LogError("Bad Platform in AdAdapter");
                gameObject.AddComponent<AdDummyImplementation>();
            }
            
            m_adsInterface = GetComponent(typeof(IAdEvents)) as IAdEvents;
            m_adsInterface.InitSdk(interstitialsKey, null);

            m_rewardAds = GetComponent(typeof(IRewardAd)) as IRewardAd;
            
            if (inputBlockerEnabled)
            {

                if (inputBlockerPrefab != null)
                {
                    AttachInputBlockerToCallbacks();
                }
                else
                {
                    Debug.LogError("NoPrefabForInputBlocker");
                }

            }
                
            AdsViewsCountCheck.Restart();
        }

        private void Start()
        {
            RequestInterstitial();
            RequestBanner();
        }

        private bool IsTimeToShowInterstitial()
        {
            TimeSpan timeFromInstallation = LandaTia.UtcNow - DeviceData.InstallTime;
            TimeSpan timeFromStart = LandaTia.UtcNow - DeviceData.AppStartedTime;
            TimeSpan timeFromLastShow = LandaTia.UtcNow - DeviceData.LastTimeAdShowed;
            
            bool interstitialCanShow_installAppTime = timeFromInstallation.TotalSeconds > RV.RV.AdsFreeTimeAfterAppInstalled;
            bool interstitialCanShow_startAppTime = timeFromStart.TotalSeconds > RV.RV.AdsFreeTimeAfterAppStarted;
            bool interstitialCanShow_lastShowTime = timeFromLastShow.TotalSeconds > RV.RV.AdsFreeTimeAfterLastInterstitialShowed;

            return AllowInterstitials && interstitialCanShow_installAppTime && interstitialCanShow_startAppTime && interstitialCanShow_lastShowTime;
        }
        
        public bool IsInterstitialReady()
        {
#if UNITY_EDITOR
            print("ad provider: " + DBs.BuildSettingsDB.AdAdapterSettings.adsType);
#endif
            
            bool adTypeDemo = DBs.BuildSettingsDB.AdAdapterSettings.adsType == AdAdapterSettings.AdsType.Demo;

            return !adTypeDemo && IsTimeToShowInterstitial() && m_adsInterface != null && m_adsInterface.IsFullScreenAdLoaded();
        }

        public bool ShowInterstitial(Action onEndedCustomCallback)
        {

            if (IsInterstitialReady())
            {

                if (onEndedCustomCallback == null)
                {
                    onEndedCustomCallback = () => { };
                    Debug.LogError("Empty callback in interstitial");
                }
                    
                InvokeOnInterstitialStarted();
                
                onEndedCustomCallback += InvokeOnInterstitialEnded;

                onEndedCustomCallback += () =>
                {
                    DeviceData.LastTimeAdShowed = LandaTia.UtcNow;
                };
                
                onInterstitalEndedCustomCallback = onEndedCustomCallback;
                DeviceData.LastTimeAdShowed = LandaTia.UtcNow;

                m_adsInterface.ShowFullscreenAd();
                return true;
            }

            onEndedCustomCallback?.Invoke();
            print("Interstitial is not ready yet.");
            
            return false;
        }

        private void AdsClosedCallback()
        {
            if (onInterstitalEndedCustomCallback != null)
            {
                onInterstitalEndedCustomCallback();
                onInterstitalEndedCustomCallback = null;
            }

            RequestInterstitial();
        }

        public bool IsRewardedVideoReady() => m_rewardAds != null && m_rewardAds.IsReady;

        public void ShowRewardedVideo(Action<bool> onEndedCustomCallback)
        {

            if (onEndedCustomCallback == null)
            {
                onEndedCustomCallback = a => { };
                Debug.LogError("Empty callback in RewardedVideo");
            }
            
            InvokeOnRewardedVideoStarted();
            
            onEndedCustomCallback += InvokeOnRewardedVideoEnded;

            onEndedCustomCallback += (wasFullyWatched)  =>
            {
                DeviceData.LastTimeAdShowed = LandaTia.UtcNow;
            };

            DeviceData.LastTimeAdShowed = LandaTia.UtcNow;
            m_rewardAds.ShowRewardAd(null, onEndedCustomCallback);
            
        }

        public void ShowBanner()
        {
            if (AllowBanners)
            {
                m_isBannerShallShown = true;

                if (m_adsInterface.IsBannerLoaded())
                {
                    if (m_adsInterface.IsBannerLoaded())
                    {
                        if (OnBannerVisible != null)
                        {
                            OnBannerVisible(true);
                        }
                    }

                    m_adsInterface.ShowBannerAd();
                }
                else
                    print("Banner is not ready yet.");
            }
        }

        public void HideBanner()
        {
            if (m_adsInterface != null)
            {
                m_isBannerShallShown = false;
                    
                if (m_adsInterface.IsBannerLoaded())
                {
                    m_adsInterface.HideBannerAd();
                }
                
                OnBannerVisible(false);
            }
        }

        public void BannerLoaded()
        {
            if (!m_isBannerShallShown)
            {
                HideBanner();
            }

            Debug.Log("xaz BannerLoaded(): " + m_isBannerShallShown);
            OnBannerVisible(m_isBannerShallShown);
        }

        public void RequestInterstitial()
        {
            if (!m_adsInterface.IsFullScreenAdLoaded())
            {
                m_adsInterface.RequestInterstitial();
            }
        }

        public void RequestBanner()
        {
            if (AllowBanners)
            {
                if (!m_adsInterface.IsBannerLoaded())
                {
                    m_adsInterface.RequestBanner();
                }                
            }
        }

        private void InvokeOnInterstitialStarted()
        {
            OnAnyAdStarted();
            OnIntersistialStarted();
            
            SelbeDor.Transaction.Interstitial.LogEvent();
        }

        private void InvokeOnRewardedVideoStarted()
        {
            OnAnyAdStarted();
            OnRewardedVideoStarted();
        }

        private void InvokeOnInterstitialEnded()
        {
            OnAnyAdEnded();
            OnIntersistialEnded();
        }

        private void InvokeOnRewardedVideoEnded(bool wasFullyWatched)
        {
            OnAnyAdEnded();
            OnRewardedVideoEnded(wasFullyWatched);
            
            if (wasFullyWatched)
            {
               Transaction.RewardedVideo.LogEvent();
            }
        }

        private void AttachInputBlockerToCallbacks()
        {
            OnAnyAdStarted += ActivateInputBlocker;
            OnAnyAdEnded += DisableInputBlocker;
        }
        
        private void ActivateInputBlocker()
        {
            inputBlocker = Instantiate(inputBlockerPrefab);
            DontDestroyOnLoad(inputBlocker);
        }

        private void DisableInputBlocker()
        {
            if (inputBlocker != null)
            {
                Destroy(inputBlocker);
                inputBlocker = null;
            }
            else
            {
                Debug.LogError("NoInputBlockerToDestroy");
            }
        }

        public void SetConsent(bool isConsentGiven)
        {
            m_adsInterface.SetConsent(isConsentGiven);
        }
    }
}
