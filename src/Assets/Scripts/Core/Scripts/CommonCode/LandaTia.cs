/*
 * Supplies the current local and UTC time with a stored offset added, but only when
 * PlatformRecognition reports the editor; other platforms get the system clock unchanged. The
 * offset sits in a backing field and is read through cachedOffset, which GetOffset loads on first
 * use. Every setter routes through SetOffset, so the cache is refreshed on each change.
 */
using System;

public static class LandaTia
{
    public static DateTime Now
    {
        get
        {
            return GetTimeWithOffset(DateTime.Now);
        }
    }

    public static DateTime UtcNow
    {
        get
        {
            return GetTimeWithOffset(DateTime.UtcNow);
        }
    }

    private static bool offsetInitialized = false;

    private static TimeSpan cachedOffset = new TimeSpan(0L);

    private static TimeSpan landaTiaOffset = TimeSpan.FromHours(0);

    private static TimeSpan LandaTiaOffset
    {
        get
        {
            return landaTiaOffset;
        }
        set
        {
            landaTiaOffset = value;
        }
    }

    private static string path = CommonMethods.CombinePaths(new string[]
    {
        Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
        "LandaTia.txt"
    });

    /// <summary>
    /// The offset is applied only in the editor; elsewhere the input time is returned as is,
    /// whatever offset has been set.
    /// </summary>
    private static DateTime GetTimeWithOffset(DateTime time)
    {
        if (PlatformRecognition.IsEditor)
        {
            return time + GetOffset();
        }

		return time;
    }

    /// <summary>
    /// Loads the cache lazily on the first call, then returns the cached value.
    /// </summary>
    public static TimeSpan GetOffset()
    {
        if (!offsetInitialized)
        {
            RefreshCache();
        }
        return cachedOffset;
    }

    public static void AddToOffset(TimeSpan timeSpan)
    {
        SetOffset(GetOffset() + timeSpan);
    }

    public static void ResetOffset()
    {
        SetOffset(new TimeSpan(0L));
    }

    /// <summary>
    /// Replaces only the days and keeps the cached hours, minutes and seconds; for example an
    /// offset of 2d 3h 10m with days 5 becomes 5d 3h 10m. Milliseconds of the old offset are not
    /// carried over, and the same holds for the three setters below.
    /// </summary>
    public static void SetOffsetDays(int days)
    {
        SetOffset(new TimeSpan(days, cachedOffset.Hours, cachedOffset.Minutes, cachedOffset.Seconds));
    }

    public static void SetOffsetHours(int hours)
    {
        SetOffset(new TimeSpan(cachedOffset.Days, hours, cachedOffset.Minutes, cachedOffset.Seconds));
    }

    public static void SetOffsetMinutes(int minutes)
    {
        SetOffset(new TimeSpan(cachedOffset.Days, cachedOffset.Hours, minutes, cachedOffset.Seconds));
    }

    public static void SetOffsetSeconds(int seconds)
    {
        SetOffset(new TimeSpan(cachedOffset.Days, cachedOffset.Hours, cachedOffset.Minutes, seconds));
    }

    /// <summary>
    /// The cache is refreshed right away, so the next GetOffset or Now already sees the new value.
    /// </summary>
    private static void SetOffset(TimeSpan offset)
    {
        LandaTiaOffset = offset;
        RefreshCache();
    }

    private static void RefreshCache()
    {
        cachedOffset = LandaTiaOffset;
    }
}
