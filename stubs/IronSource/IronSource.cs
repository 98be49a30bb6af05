// Stand-in for the ironSource SDK's rewarded video: always ready; showing it completes and rewards at once (Opened, Rewarded, Closed).
using System;

public class IronSource
{
    public static IronSource Agent { get; } = new IronSource();

    private IronSource() { }

    public bool isRewardedVideoAvailable() { return true; }

    public void showRewardedVideo()
    {
        IronSourceEvents.RaiseRewardedVideoShown(new IronSourcePlacement());
    }
}

public static class IronSourceEvents
{
    public static event Action onRewardedVideoAdOpenedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;

    // A video is always available and always shows, so these are never raised and keep no handler.
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent { add { } remove { } }
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent { add { } remove { } }

    internal static void RaiseRewardedVideoShown(IronSourcePlacement placement)
    {
        onRewardedVideoAdOpenedEvent?.Invoke();
        onRewardedVideoAdRewardedEvent?.Invoke(placement);
        onRewardedVideoAdClosedEvent?.Invoke();
    }
}

// The placement a rewarded video was shown for; the game reads nothing of it.
public class IronSourcePlacement
{
}

public class IronSourceError
{
    private readonly int m_code;
    private readonly string m_description;

    public IronSourceError(int errorCode, string errorDescription)
    {
        m_code = errorCode;
        m_description = errorDescription;
    }

    public int getCode() { return m_code; }
    public int getErrorCode() { return m_code; }
    public string getDescription() { return m_description; }
}
