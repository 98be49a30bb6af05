/*
 * Counts time spent in the app and reports engagement and retention analytics. Start records the
 * install time once, increments the run count and starts a coroutine that ticks every second. Each
 * tick refreshes the last-online time, adds to session and total time, and adds one second to a
 * PlayerPrefs counter for the current day since install. When the day advances, it reports each
 * finished day's seconds, for days up to 90. Regaining focus after a gap of at least two minutes
 * triggers a once-a-session report.
 */
using System;
using SelbeDor;
using UnityEngine;

public class TimeCounterAndRetentionReporter : MonoBehaviour
{
    private const string TIME_COUNTER_LAST_TIME_ONLINE = "TIME_COUNTER_LAST_TIME_ONLINE";
    private const string SECONDS_SPENT_IN_GAME_IN_DAY = "SECONDS_SPENT_IN_GAME_IN_DAY";
    private const string TIME_COUNTER_LAST_TIME_REPORTED_RETENTION = "TIME_COUNTER_LAST_TIME_REPORTED_RETENTION";
    /// <summary>
    /// Minutes of absence before a regained focus counts as a new session.
    /// </summary>
    private const int TIMEOUT_SESSION = 2;
    /// <summary>
    /// Last day index, inclusive, whose engagement seconds are reported.
    /// </summary>
    private const int RETENTION_ENGAGEMENT_STOP_MAX_VALUE = 90;

    private DateTime LastTimeOnline
    {
        // Stored as a string through ToString and parsed back; when the key is absent the default
        // is now, so the first focus sees a gap of about zero and reports nothing.
        get { return DateTime.Parse(PlayerPrefs.GetString(TIME_COUNTER_LAST_TIME_ONLINE, LandaTia.Now.ToString())); }
        set { PlayerPrefs.SetString(TIME_COUNTER_LAST_TIME_ONLINE, value.ToString()); }
    }

    private DateTime LastTimeReportedRetention
    {
        get
        {
            // When the key has never been stored, the default lies before any later install time,
            // so the gap below is negative and day 0 counts as not yet reported.
            return DateTime.Parse(PlayerPrefs.GetString(TIME_COUNTER_LAST_TIME_REPORTED_RETENTION, new DateTime(2016, 1, 1).ToString()));
        }
        set { PlayerPrefs.SetString(TIME_COUNTER_LAST_TIME_REPORTED_RETENTION, value.ToString()); }
    }

    #region Unity Functions

    private void Start()
    {
        if (!DeviceData.HasValueInstallTime)
        {
            DeviceData.InstallTime = LandaTia.UtcNow;
        }

        ++DeviceData.TotalAppRunTimes;
        DeviceData.AppStartedTime = LandaTia.UtcNow;

        StartCoroutine(CounterCoroutine());
    }

    private void OnApplicationFocus(bool focused)
    {
        // The coroutine refreshes LastTimeOnline every second, so the gap mostly measures time
        // without ticks. Example: last tick at 10:00, focus at 10:03 gives 3 ≥ 2 and one report.
        if (focused && (LandaTia.Now - LastTimeOnline).TotalMinutes >= TIMEOUT_SESSION)
        {
            LastTimeOnline = LandaTia.Now;
            CAHelper.ReportOnceASession();
        }
    }

    private void ReportRetention()
    {
        var timeSinceInstallAtLastReport = LastTimeReportedRetention - DeviceData.InstallTime;
        var timeSinceInstall = LandaTia.Now - DeviceData.InstallTime;
        // Example: last report on day 1, now day 5 gives milestones 2, 3 and 5; 7 waits until day
        // 7.
        int[] retentionDays = { 0, 1, 2, 3, 5, 7, 10, 14 };
        foreach (var day in retentionDays)
        {
            if (timeSinceInstallAtLastReport.Days < day && timeSinceInstall.Days >= day)
            {
                PlayerInfo.Retention.LogEvent(day);
            }
        }
        LastTimeReportedRetention = LandaTia.Now;
    }

    private System.Collections.IEnumerator CounterCoroutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);

            LastTimeOnline = LandaTia.Now;
            // Whole days since install in UTC, truncated; for example 1 day and 23 hours gives 1.
            var retentionDay = GetRetentionDay();

            ++DeviceData.SessionTime;
            DeviceData.TotalTimeInApp += TimeSpan.FromSeconds(1);

            AddSecondsSpentInGameInDay(retentionDay, 1);

            // Example: MaxRetentionDay 3 and retentionDay 5 report days 3 and 4, then set the
            // maximum to 5. The current day is reported only after it ends.
            if (retentionDay > DeviceData.MaxRetentionDay)
            {
                for (var i = DeviceData.MaxRetentionDay; i < retentionDay; ++i)
                {
                    // Days above 90 are skipped, but MaxRetentionDay still advances past them.
                    if (i <= RETENTION_ENGAGEMENT_STOP_MAX_VALUE)
                    {
                        ReportSecondsSpentInGameInDay(i);
                    }
                }

                DeviceData.MaxRetentionDay = retentionDay;
            }
        }
    }

    #endregion

    #region Private Functions

    private void ReportSecondsSpentInGameInDay(int day)
    {
        PlayerInfo.Engagement.LogEvent(day, GetSecondsSpentInGameInDay(day));
    }

    private int GetSumSecondsSpentInGameInAllDays(int maxDay)
    {
        var sum = 0;
        // Inclusive of maxDay; maxDay 2 sums three per-day keys.
        for (var i = 0; i <= maxDay; ++i)
        {
            sum += GetSecondsSpentInGameInDay(i);
        }

        return sum;
    }

    private int GetRetentionDay()
    {
        return (LandaTia.UtcNow - DeviceData.InstallTime).Days;
    }

    private void AddSecondsSpentInGameInDay(int day, int seconds)
    {
        // Read-modify-write on a key such as SECONDS_SPENT_IN_GAME_IN_DAY-3; a missing key starts
        // from 0.
        PlayerPrefs.SetInt(SECONDS_SPENT_IN_GAME_IN_DAY + "-" + day, GetSecondsSpentInGameInDay(day) + seconds);
    }

    private int GetSecondsSpentInGameInDay(int day)
    {
        return (PlayerPrefs.GetInt(SECONDS_SPENT_IN_GAME_IN_DAY + "-" + day, 0));
    }

    #endregion
}
