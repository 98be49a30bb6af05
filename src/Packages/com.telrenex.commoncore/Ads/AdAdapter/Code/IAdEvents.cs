namespace JalvoVio.Internal.Ads
{
    // An ad provider's interstitials and banners, as AdAdapter drives them.
    public interface IAdEvents
    {
        void InitSdk(string intersistialId, string bannerId);

        bool IsFullScreenAdLoaded();

        bool IsBannerLoaded();

        void ShowFullscreenAd();

        void ShowBannerAd();

        void HideBannerAd();

        void RequestInterstitial();

        void RequestBanner();

        void ApplicationQuitRequest();

        void SetConsent(bool isConsentGiven);
    }
}
