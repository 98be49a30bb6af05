/*
 * Stores per-device settings, flags, timestamps and counters in Unity PlayerPrefs through static
 * properties, each backed by one string key from the constants below. Booleans are stored as 1 or
 * 0 ints, DateTimes as strings written by IndependentFormat and read back by ReadIndependentDate,
 * TimeSpans and the wheel angle as plain strings, and enums as their int values. Each getter
 * supplies a default for a missing key, and the HasValue properties let callers tell an unwritten
 * key from a stored default. ShouldDisplayRateUsPopUp combines three stored values into one
 * decision, and the Music, SFX and IsFirstGameRun setters notify sound listeners after writing.
 */
using System;
using UnityEngine;

/// <summary>
/// Every member is static and holds no state of its own: each get or set goes straight to
/// PlayerPrefs, so there is no cache to keep in sync and every read is a PlayerPrefs lookup.
/// </summary>
public class DeviceData
{
    /// <summary>
    /// The string values below are the stored PlayerPrefs key names. Changing one makes existing
    /// installs lose that value, because the getter then falls back to its default; the names mix
    /// styles, some ending in _KEY and some not, so use them exactly as written.
    /// </summary>
    private const string MUSIC_KEY = "MUSIC";
    private const string SFX_KEY = "SFX";
    private const string IS_FIRST_GAME_RUN_KEY = "IS_FIRST_GAME_RUN";
    private const string APPLICATION_COMEBACK_KEY = "APPLICATION_COMEBACK";
    private const string WELCOME_POPUP_KEY = "WELCOME_POPUP";
    private const string TUTORIAL_COMPLETED = "TUTORIAL_COMPLETED";
    private const string FirstBuildingUpgradeAfterWorldAdvance_KEY = "FirstBuildingUpgradeAfterWorldAdvance_KEY";
    private const string InstallTime_KEY = "InstallTime_KEY";
    private const string ActiveExperiment_KEY = "ActiveExperiment_KEY";
    private const string IsFirstRun_KEY = "IsFirstRun_KEY";
    private const string DisableMicroAnalytics_KEY = "DisableMicroAnalytics_KEY";
    private const string ShouldDisplayRateUsPopUp_KEY = "ShouldDisplayRateUsPopUp_KEY";
    private const string WasGameRatedByUser_KEY = "WasGameRatedByUser_KEY";
    private const string HasEverUsedFortuneWheel_KEY = "HasEverUsedFortuneWheel_KEY";
    private const string ECPM_STATIC = "ECPM_STATIC";
    private const string ECPM_REWARDED = "ECPM_REWARDED";
    private const string HEROKU_HTTP_CODE = "HEROKU_HTTP_CODE";
    private const string S3_STATIC_HTTP_CODE = "S3_STATIC_HTTP_CODE";
    private const string S3_VIDEO_HTTP_CODE = "S3_VIDEO_HTTP_CODE";
    private const string SESSION_TIME_KEY = "SESSION_TIME";
    private const string MAX_RETENTION_DAY_KEY = "MAX_RETENTION_DAY";
    private const string TOTAL_APP_RUN_TIMES_KEY = "APP_RUN_TIMES";
    private const string LastDailyGiftTime_KEY = "LastDailyGiftTime_KEY";
    private const string LAST_SAVE_TIME_KEY = "LAST_SAVE_TIME";
    private const string LAST_TIME_AD_SHOWED_KEY = "LAST_TIME_AD_SHOWED";
    private const string APP_STARTED_TIME_KEY = "APP_STARTED_TIME_KEY";
    private const string NextCloudLoadTime_KEY = "NextCloudLoadTime_KEY";
    private const string LastRateUsPopup_KEY = "LastRateUsPopup_KEY";
    private const string ECPM_DOWNLOADED_DATE = "ECPM_DOWNLOADED_DATE";
    private const string NOTIF_TIME1 = "NOTIF_TIME_TYPE1";
    private const string NOTIF_TITLE1 = "NOTIF_TITLE_TYPE1";
    private const string NOTIF_MESSAGE1 = "NOTIF_MESSAGES_TYPE1";
    private const string NOTIF_TIME2 = "NOTIF_TIME_TYPE2";
    private const string NOTIF_TITLE2 = "NOTIF_TITLE_TYPE2";
    private const string NOTIF_MESSAGE2 = "NOTIF_MESSAGES_TYPE2";
    private const string NOTIF_TIME3 = "NOTIF_TIME_TYPE3";
    private const string NOTIF_TITLE3 = "NOTIF_TITLE_TYPE3";
    private const string NOTIF_MESSAGE3 = "NOTIF_MESSAGES_TYPE3";
    private const string NOTIF_FILE_URL_TO_DOWNLOAD1 = "NOTIF_FILE_URL_TO_DOWNLOAD1";
    private const string NOTIF_FILE_URL_TO_DOWNLOAD2 = "NOTIF_FILE_URL_TO_DOWNLOAD2";
    private const string NOTIF_FILE_URL_TO_DOWNLOAD3 = "NOTIF_FILE_URL_TO_DOWNLOAD3";
    private const string TOTAL_GAMEPLAY_TIME_KEY = "GAMEPLAY_TIME";
    private const string TOTAL_TIME_IN_APP_KEY = "TIME_IN_APP";
    private const string LAST_FORTUNE_WHEEL_ANGLE_KEY = "LAST_FORTUNE_WHEEL_ANGLE";
    private const string ECPM_COUNTRY_CODE = "ECPM_COUNTRY_CODE";
    private const string NOTIFICATION_JSON_STRING = "NOTIFICATION_JSON_STRING";
    private const string NOTIF_LAST_DOWNLOADED_FOLDER = "NOTIF_LAST_DOWNLOADED_FOLDER";
    private const string NOTIF_FOLDER_TO_DOWNLOAD = "NOTIF_FOLDER_TO_DOWNLOAD";
    private const string BUILDINGS_PROGRESS_TRACKER_KEY = "BUILDINGS_PROGRESS_TRACKER_KEY";
    private const string LAST_OPENED_BOOKMARK_KEY = "LAST_OPENED_BOOKMARK";
    private const string CURRENT_MULTI_BUY_MULTIPLIER_KEY = "CURRENT_MULTI_BUY_MULTIPLIER_KEY";
    private const string IsGDPRAccepted_KEY = "IsGDPRAccepted_KEY";
    private const string IsFirstGDPRAcceptTry_KEY = "IsFirstGDPRAcceptTry_KEY";
    private const string SpeedUpCollectedTime_KEY = "SpeedUpCollectedTime_KEY";
    private const string SpeedUpDisplayedTime_KEY = "SpeedUpDisplayedTime_KEY";
    private const string CurrentTutorialPartStartTime_KEY = "CurrentTutorialPartStartTime_KEY";
    /// <summary>
    /// Reads true (stored 1) when never set. The setter writes first and then raises
    /// SoundPlayer.OnSFXChanged and MusicManager.OnMusicVolumeChanged with the new value, so
    /// handlers that read Music back already see the updated state.
    /// </summary>
    public static bool Music
    {
        get => Convert.ToBoolean(PlayerPrefs.GetInt(MUSIC_KEY, 1));
        set
        {
            PlayerPrefs.SetInt(MUSIC_KEY, Convert.ToInt32(value));
            SoundPlayer.OnSFXChanged.Invoke();
            MusicManager.OnMusicVolumeChanged.Invoke(value);
        }
    }
    /// <summary>
    /// Defaults to true; the setter stores 1 or 0 and only then raises SoundPlayer.OnSFXChanged, so
    /// listeners read the new value.
    /// </summary>
    public static bool SFX
    {
        get => Convert.ToBoolean(PlayerPrefs.GetInt(SFX_KEY, 1));
        set
        {
            PlayerPrefs.SetInt(SFX_KEY, Convert.ToInt32(value));
            SoundPlayer.OnSFXChanged.Invoke();
        }
    }
    /// <summary>
    /// Reads true until something stores false. Its setter also raises SoundPlayer.OnSFXChanged
    /// after writing.
    /// </summary>
    public static bool IsFirstGameRun
    {
        get => Convert.ToBoolean(PlayerPrefs.GetInt(IS_FIRST_GAME_RUN_KEY, 1));
        set
        {
            PlayerPrefs.SetInt(IS_FIRST_GAME_RUN_KEY, Convert.ToInt32(value));
            SoundPlayer.OnSFXChanged.Invoke();
        }
    }
    /// <summary>
    /// Defaults to false, whereas WelcomePopup below defaults to true until written.
    /// </summary>
    public static bool ApplicationComeback
    {
        get => Convert.ToBoolean(PlayerPrefs.GetInt(APPLICATION_COMEBACK_KEY, 0));
        set => PlayerPrefs.SetInt(APPLICATION_COMEBACK_KEY, Convert.ToInt32(value));
    }
    public static bool WelcomePopup
    {
        get => Convert.ToBoolean(PlayerPrefs.GetInt(WELCOME_POPUP_KEY, 1));
        set => PlayerPrefs.SetInt(WELCOME_POPUP_KEY, Convert.ToInt32(value));
    }
    /// <summary>
    /// Reads false both when never written and when explicitly stored as false.
    /// </summary>
    public static bool TutorialCompleted
    {
        get => Convert.ToBoolean(PlayerPrefs.GetInt(TUTORIAL_COMPLETED, 0));
        set => PlayerPrefs.SetInt(TUTORIAL_COMPLETED, Convert.ToInt32(value));
    }

    /// <summary>
    /// Separates those two cases by checking whether the key exists at all, regardless of its
    /// stored value.
    /// </summary>
    public static bool HasValueTutorialCompleted => PlayerPrefs.HasKey(TUTORIAL_COMPLETED);
    public static bool FirstBuildingUpgradeAfterWorldAdvance
    {
        get => Convert.ToBoolean(PlayerPrefs.GetInt(FirstBuildingUpgradeAfterWorldAdvance_KEY, 0));
        set => PlayerPrefs.SetInt(FirstBuildingUpgradeAfterWorldAdvance_KEY, Convert.ToInt32(value));
    }
    /// <summary>
    /// When unset, reads back CommonGetters.OldDate, formatted and re-parsed through the same
    /// IndependentFormat and ReadIndependentDate pair used for stored values.
    /// </summary>
    public static DateTime InstallTime
    {
        get => PlayerPrefs.GetString(InstallTime_KEY, CommonGetters.OldDate.IndependentFormat()).ReadIndependentDate();
        set => PlayerPrefs.SetString(InstallTime_KEY, value.IndependentFormat());
    }
    public static bool HasValueInstallTime => PlayerPrefs.HasKey(InstallTime_KEY);
    /// <summary>
    /// Defaults to 0, so an assigned 0 and no assignment read the same; HasValueActiveExperiment
    /// tells them apart.
    /// </summary>
    public static int ActiveExperiment
    {
        get => PlayerPrefs.GetInt(ActiveExperiment_KEY, 0);
        set => PlayerPrefs.SetInt(ActiveExperiment_KEY, value);
    }

    public static bool HasValueActiveExperiment => PlayerPrefs.HasKey(ActiveExperiment_KEY);
    /// <summary>
    /// Defaults to true, the same 1 default as IsFirstGameRun but under a separate key, so the two
    /// flags are independent.
    /// </summary>
    public static bool IsFirstRun
    {
        get => Convert.ToBoolean(PlayerPrefs.GetInt(IsFirstRun_KEY, 1));
        set => PlayerPrefs.SetInt(IsFirstRun_KEY, Convert.ToInt32(value));
    }
    public static bool DisableMicroAnalytics
    {
        get => Convert.ToBoolean(PlayerPrefs.GetInt(DisableMicroAnalytics_KEY, 0));
        set => PlayerPrefs.SetInt(DisableMicroAnalytics_KEY, Convert.ToInt32(value));
    }
    /// <summary>
    /// Computed, not stored. Returns false unless FirstBuildingUpgradeAfterWorldAdvance is set and
    /// WasGameRatedByUser is false. The HasKey check has to come before reading LastRateUsPopup,
    /// because that getter defaults to UtcNow and would give an elapsed time near zero, holding
    /// back the first popup. Example: with DelayBetweenRateUsPopups at 3600 and the last popup
    /// stored two hours ago, elapsed is 7200 seconds and it returns true; at 30 minutes (1800
    /// seconds) it returns false.
    /// </summary>
    public static bool ShouldDisplayRateUsPopUp
    {
        get
        {
            if (FirstBuildingUpgradeAfterWorldAdvance)
            {
                if (!WasGameRatedByUser && !PlayerPrefs.HasKey(LastRateUsPopup_KEY))
                {
                    return true;
                }
                // Elapsed time is measured against DateTime.UtcNow, so a LastRateUsPopup value
                // written from local time would shift the result by the UTC offset.
                TimeSpan time = DateTime.UtcNow - LastRateUsPopup;
                if (!WasGameRatedByUser && time.TotalSeconds > DBs.CommonSettings.DelayBetweenRateUsPopups)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
    }
    /// <summary>
    /// Defaults to false; once stored true, ShouldDisplayRateUsPopUp returns false from then on.
    /// </summary>
    public static bool WasGameRatedByUser
    {
        get => Convert.ToBoolean(PlayerPrefs.GetInt(WasGameRatedByUser_KEY, 0));
        set => PlayerPrefs.SetInt(WasGameRatedByUser_KEY, Convert.ToInt32(value));
    }
    public static bool HasEverUsedFortuneWheel
    {
        get => Convert.ToBoolean(PlayerPrefs.GetInt(HasEverUsedFortuneWheel_KEY, 0));
        set => PlayerPrefs.SetInt(HasEverUsedFortuneWheel_KEY, Convert.ToInt32(value));
    }
    /// <summary>
    /// GetFloat with no default returns 0 for a missing key, so 0 here means either nothing stored
    /// or a stored zero.
    /// </summary>
    public static float EcpmStatic
    {
        get => PlayerPrefs.GetFloat(ECPM_STATIC);
        set => PlayerPrefs.SetFloat(ECPM_STATIC, value);
    }
    public static float EcpmRewarded
    {
        get => PlayerPrefs.GetFloat(ECPM_REWARDED);
        set => PlayerPrefs.SetFloat(ECPM_REWARDED, value);
    }

    /// <summary>
    /// Integer HTTP status codes; 0 means none has been stored yet.
    /// </summary>
    public static int HerokuHttpCode
    {
        get => PlayerPrefs.GetInt(HEROKU_HTTP_CODE, 0);
        set => PlayerPrefs.SetInt(HEROKU_HTTP_CODE, value);
    }

    public static int S3StaticHttpCode
    {
        get => PlayerPrefs.GetInt(S3_STATIC_HTTP_CODE, 0);
        set => PlayerPrefs.SetInt(S3_STATIC_HTTP_CODE, value);
    }

    public static int S3VideoHttpCode
    {
        get => PlayerPrefs.GetInt(S3_VIDEO_HTTP_CODE, 0);
        set => PlayerPrefs.SetInt(S3_VIDEO_HTTP_CODE, value);
    }
    /// <summary>
    /// Plain int values defaulting to 0; what units they hold and when they grow is decided by
    /// their callers.
    /// </summary>
    public static int SessionTime
    {
        get => PlayerPrefs.GetInt(SESSION_TIME_KEY, 0);
        set => PlayerPrefs.SetInt(SESSION_TIME_KEY, value);
    }
    public static int MaxRetentionDay
    {
        get => PlayerPrefs.GetInt(MAX_RETENTION_DAY_KEY, 0);
        set => PlayerPrefs.SetInt(MAX_RETENTION_DAY_KEY, value);
    }
    public static int TotalAppRunTimes
    {
        get => PlayerPrefs.GetInt(TOTAL_APP_RUN_TIMES_KEY, 0);
        set => PlayerPrefs.SetInt(TOTAL_APP_RUN_TIMES_KEY, value);
    }

    
    /// <summary>
    /// Defaults to OldDate, so a gift time that was never written compares as long past.
    /// </summary>
    public static DateTime LastDailyGiftTime
    {
        get => PlayerPrefs.GetString(LastDailyGiftTime_KEY, CommonGetters.OldDate.IndependentFormat()).ReadIndependentDate();
        set => PlayerPrefs.SetString(LastDailyGiftTime_KEY, value.IndependentFormat());
    }

    /// <summary>
    /// Unlike the OldDate-based getters, this one and the three after it default to the current
    /// time when the key is missing, so elapsed time measured from an unset value comes out near
    /// zero. LastSaveTime takes local DateTime.Now, while LastTimeAdShowed, AppStartedTime and
    /// NextCloudLoadTime take DateTime.UtcNow.
    /// </summary>
    public static DateTime LastSaveTime
    {
        get => PlayerPrefs.GetString(LAST_SAVE_TIME_KEY, DateTime.Now.IndependentFormat()).ReadIndependentDate();
        set => PlayerPrefs.SetString(LAST_SAVE_TIME_KEY, value.IndependentFormat());
    }

    public static DateTime LastTimeAdShowed
    {
        get => PlayerPrefs.GetString(LAST_TIME_AD_SHOWED_KEY, DateTime.UtcNow.IndependentFormat()).ReadIndependentDate();
        set => PlayerPrefs.SetString(LAST_TIME_AD_SHOWED_KEY, value.IndependentFormat());
    }

    public static DateTime AppStartedTime
    {
        get => PlayerPrefs.GetString(APP_STARTED_TIME_KEY, DateTime.UtcNow.IndependentFormat()).ReadIndependentDate();
        set => PlayerPrefs.SetString(APP_STARTED_TIME_KEY, value.IndependentFormat());
    }
    
    public static DateTime NextCloudLoadTime
    {
        get => PlayerPrefs.GetString(NextCloudLoadTime_KEY, DateTime.UtcNow.IndependentFormat()).ReadIndependentDate();
        set => PlayerPrefs.SetString(NextCloudLoadTime_KEY, value.IndependentFormat());
    }
    
    /// <summary>
    /// Defaults to UtcNow when unset, which is why ShouldDisplayRateUsPopUp checks HasKey before
    /// reading it.
    /// </summary>
    public static DateTime LastRateUsPopup
    {
        get => PlayerPrefs.GetString(LastRateUsPopup_KEY, DateTime.UtcNow.IndependentFormat()).ReadIndependentDate();
        set => PlayerPrefs.SetString(LastRateUsPopup_KEY, value.IndependentFormat());
    }

    public static DateTime EcpmDownloadedDate
    {
        get
        {
            // Reads with a null default so that a missing key and a stored empty string both map
            // to OldDate instead of being parsed.
            string dateString = PlayerPrefs.GetString(ECPM_DOWNLOADED_DATE, null);
            if (dateString != null && dateString.Length > 0)
            {
                return dateString.ReadIndependentDate();
            }
            else
            {
                return CommonGetters.OldDate;
            }
            
        }
        set => PlayerPrefs.SetString(ECPM_DOWNLOADED_DATE, value.IndependentFormat());
    }

    //Notifications
    public static string NotificationDatesString_Type1
    {
        // Empty string when unset. The three notification types use parallel keys ending in 1, 2
        // and 3 for dates, title, message and file URL, so each type is stored the same way as the
        // others.
        get => PlayerPrefs.GetString(NOTIF_TIME1, string.Empty);
        set => PlayerPrefs.SetString(NOTIF_TIME1, value);
    }

    public static string NotificationTitle_Type1
    {
        get => PlayerPrefs.GetString(NOTIF_TITLE1, string.Empty);
        set => PlayerPrefs.SetString(NOTIF_TITLE1, value);
    }

    public static string NotificationMessages_Type1
    {
        get => PlayerPrefs.GetString(NOTIF_MESSAGE1, string.Empty);
        set => PlayerPrefs.SetString(NOTIF_MESSAGE1, value);
    }

    public static string NotificationDatesString_Type2
    {
        get => PlayerPrefs.GetString(NOTIF_TIME2, string.Empty);
        set => PlayerPrefs.SetString(NOTIF_TIME2, value);
    }

    public static string NotificationTitle_Type2
    {
        get => PlayerPrefs.GetString(NOTIF_TITLE2, string.Empty);
        set => PlayerPrefs.SetString(NOTIF_TITLE2, value);
    }

    public static string NotificationMessages_Type2
    {
        get => PlayerPrefs.GetString(NOTIF_MESSAGE2, string.Empty);
        set => PlayerPrefs.SetString(NOTIF_MESSAGE2, value);
    }

    public static string NotificationDatesString_Type3
    {
        get => PlayerPrefs.GetString(NOTIF_TIME3, string.Empty);
        set => PlayerPrefs.SetString(NOTIF_TIME3, value);
    }

    public static string NotificationTitle_Type3
    {
        get => PlayerPrefs.GetString(NOTIF_TITLE3, string.Empty);
        set => PlayerPrefs.SetString(NOTIF_TITLE3, value);
    }

    public static string NotificationMessages_Type3
    {
        get => PlayerPrefs.GetString(NOTIF_MESSAGE3, string.Empty);
        set => PlayerPrefs.SetString(NOTIF_MESSAGE3, value);
    }
    public static string NotifFileUrlToDownload1
    {
        get => PlayerPrefs.GetString(NOTIF_FILE_URL_TO_DOWNLOAD1, string.Empty);
        set => PlayerPrefs.SetString(NOTIF_FILE_URL_TO_DOWNLOAD1, value);
    }

    public static string NotifFileUrlToDownload2
    {
        get => PlayerPrefs.GetString(NOTIF_FILE_URL_TO_DOWNLOAD2, string.Empty);
        set => PlayerPrefs.SetString(NOTIF_FILE_URL_TO_DOWNLOAD2, value);
    }

    public static string NotifFileUrlToDownload3
    {
        get => PlayerPrefs.GetString(NOTIF_FILE_URL_TO_DOWNLOAD3, string.Empty);
        set => PlayerPrefs.SetString(NOTIF_FILE_URL_TO_DOWNLOAD3, value);
    }

    /// <summary>
    /// Stored with TimeSpan.ToString(); for example 1 day 2 hours 30 minutes becomes "1.02:30:00"
    /// and is read back by TimeSpan.Parse. A missing or empty key yields zero, while a stored
    /// string that Parse cannot read raises FormatException.
    /// </summary>
    public static TimeSpan TotalGameplayTime
    {
        get
        {
            string timeSpan = PlayerPrefs.GetString(TOTAL_GAMEPLAY_TIME_KEY, null);
            if (timeSpan != null && timeSpan.Length > 0)
            {
                return TimeSpan.Parse(timeSpan);
            }
            else
            {
                return TimeSpan.FromHours(0);
            }
        }
        set => PlayerPrefs.SetString(TOTAL_GAMEPLAY_TIME_KEY, value.ToString());
    }

    /// <summary>
    /// Uses the same storage scheme and zero default as TotalGameplayTime, under its own key.
    /// </summary>
    public static TimeSpan TotalTimeInApp
    {
        get
        {
            string timeSpan = PlayerPrefs.GetString(TOTAL_TIME_IN_APP_KEY, null);
            if (timeSpan != null && timeSpan.Length > 0)
            {
                return TimeSpan.Parse(timeSpan);
            }
            else
            {
                return TimeSpan.FromHours(0);
            }
        }
        set => PlayerPrefs.SetString(TOTAL_TIME_IN_APP_KEY, value.ToString());
    }



    /// <summary>
    /// Kept as a string because PlayerPrefs has no double setter and GetFloat would drop precision.
    /// Both Convert calls use the current culture's number format, and a missing key parses "0" to
    /// 0.0.
    /// </summary>
    public static double LastFortuneWheelAngle
    {
        get => Convert.ToDouble(PlayerPrefs.GetString(LAST_FORTUNE_WHEEL_ANGLE_KEY, "0"));
        set => PlayerPrefs.SetString(LAST_FORTUNE_WHEEL_ANGLE_KEY, Convert.ToString(value));
    }

    public static string EcpmCountryCode
    {
        get => PlayerPrefs.GetString(ECPM_COUNTRY_CODE, string.Empty);
        set => PlayerPrefs.SetString(ECPM_COUNTRY_CODE, value);
    }
    /// <summary>
    /// Raw JSON text kept as is; parsing it is left to the callers, and a missing key gives an
    /// empty string.
    /// </summary>
    public static string NotificationJsonString
    {
        get => PlayerPrefs.GetString(NOTIFICATION_JSON_STRING, string.Empty);
        set => PlayerPrefs.SetString(NOTIFICATION_JSON_STRING, value);
    }

    public static string NotifLastDownloadedFolder
    {
        get => PlayerPrefs.GetString(NOTIF_LAST_DOWNLOADED_FOLDER, string.Empty);
        set => PlayerPrefs.SetString(NOTIF_LAST_DOWNLOADED_FOLDER, value);
    }
    public static string NotifFolderToDownload
    {
        get => PlayerPrefs.GetString(NOTIF_FOLDER_TO_DOWNLOAD, string.Empty);
        set => PlayerPrefs.SetString(NOTIF_FOLDER_TO_DOWNLOAD, value);
    }

    /// <summary>
    /// An opaque string stored as given, defaulting to empty.
    /// </summary>
    public static string BuildingProgressTracker
    {
        get => PlayerPrefs.GetString(BUILDINGS_PROGRESS_TRACKER_KEY, string.Empty);
        set => PlayerPrefs.SetString(BUILDINGS_PROGRESS_TRACKER_KEY, value);
    }

    /// <summary>
    /// The enum is stored as its int, and a missing key gives Buildings. A stored int is cast back
    /// with no range check, so a value outside the enum's defined members comes back as an
    /// undefined value.
    /// </summary>
    public static IdleSpaceUI.BookmarkType CurrentBookmark
    {
        get => (IdleSpaceUI.BookmarkType)PlayerPrefs.GetInt(LAST_OPENED_BOOKMARK_KEY, (int)IdleSpaceUI.BookmarkType.Buildings);
        set => PlayerPrefs.SetInt(LAST_OPENED_BOOKMARK_KEY, (int)value);
    }
    /// <summary>
    /// Same int-backed enum storage, defaulting to X1 when unset.
    /// </summary>
    public static MultiBuyMultiplier CurrentMultiBuyMultiplier
    {
        get => (MultiBuyMultiplier)PlayerPrefs.GetInt(CURRENT_MULTI_BUY_MULTIPLIER_KEY, (int)MultiBuyMultiplier.X1);
        set => PlayerPrefs.SetInt(CURRENT_MULTI_BUY_MULTIPLIER_KEY, (int)value);
    }

    /// <summary>
    /// Defaults to false, while IsFirstGDPRAcceptTry below defaults to true until written.
    /// </summary>
    public static bool IsGDPRAccepted
    {
        get => Convert.ToBoolean(PlayerPrefs.GetInt(IsGDPRAccepted_KEY, 0));
        set => PlayerPrefs.SetInt(IsGDPRAccepted_KEY, Convert.ToInt32(value));
    }

    public static bool IsFirstGDPRAcceptTry
    {
        get => Convert.ToBoolean(PlayerPrefs.GetInt(IsFirstGDPRAcceptTry_KEY, 1));
        set => PlayerPrefs.SetInt(IsFirstGDPRAcceptTry_KEY, Convert.ToInt32(value));
    }

    /// <summary>
    /// Both speed-up times default to OldDate, so an unset time compares as far in the past.
    /// </summary>
    public static DateTime SpeedUpCollectedTime
    {
        get => PlayerPrefs.GetString(SpeedUpCollectedTime_KEY, CommonGetters.OldDate.IndependentFormat()).ReadIndependentDate();
        set => PlayerPrefs.SetString(SpeedUpCollectedTime_KEY, value.IndependentFormat());
    }

    public static DateTime SpeedUpDisplayedTime
    {
        get => PlayerPrefs.GetString(SpeedUpDisplayedTime_KEY, CommonGetters.OldDate.IndependentFormat()).ReadIndependentDate();
        set => PlayerPrefs.SetString(SpeedUpDisplayedTime_KEY, value.IndependentFormat());
    }

    /// <summary>
    /// Cleared by DeleteCurrentTutorialPartStartTimeValue. After that the getter returns OldDate
    /// and HasValueCurrentTutorialPartStartTime stays false until the time is set again.
    /// </summary>
    public static DateTime CurrentTutorialPartStartTime
    {
        get => PlayerPrefs.GetString(CurrentTutorialPartStartTime_KEY, CommonGetters.OldDate.IndependentFormat()).ReadIndependentDate();
        set => PlayerPrefs.SetString(CurrentTutorialPartStartTime_KEY, value.IndependentFormat());
    }

    public static bool HasValueCurrentTutorialPartStartTime => PlayerPrefs.HasKey(CurrentTutorialPartStartTime_KEY);
    /// <summary>
    /// Removes only this one key, and only when it exists; all other stored values are left
    /// untouched.
    /// </summary>
    public static void DeleteCurrentTutorialPartStartTimeValue()
    {
        if (HasValueCurrentTutorialPartStartTime)
        {
            PlayerPrefs.DeleteKey(CurrentTutorialPartStartTime_KEY);
        }
    }

}
