using UnityEngine;

namespace JalvoVio.Internal.Ads
{
    // ironSource's interstitials and banners on a phone (AdAdapter adds it on Android and iOS); nothing in the game shows them, so it loads none.
    public class IronSourceObject : MonoBehaviour, IAdEvents
    {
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
