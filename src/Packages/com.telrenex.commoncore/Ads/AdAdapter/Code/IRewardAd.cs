using System;

namespace JalvoVio.Internal.Ads
{
    // An ad provider's rewarded video, as AdAdapter drives it.
    public interface IRewardAd
    {
        bool IsReady { get; }

        void InitializeAndRequest(string id);

        void ShowRewardAd(string placement, Action<bool> onFinishCallback);
    }
}
