using System.Collections.Generic;
using UnityEngine;

// The game's local notifications. The phone's notification service is a stand-in:
// the scheduled notifications are kept in memory and logged.
public class LocalNotificationAdapter : Singleton<LocalNotificationAdapter>
{
    public enum NotificationType
    {
        Type1,
        Type2,
        Type3
    }

    public class NotificationInfo
    {
        public string message;
        public float seconds;
    }

    private List<LocalNotificationData> scheduledNotifications = new List<LocalNotificationData>();

    public void BeforeQuit()
    {
        ScheduleNotifications();
    }

    // Cancels the scheduled notifications and schedules the one the player's progress gives
    public void ScheduleNotifications()
    {
        scheduledNotifications.Clear();

        LocalNotificationData notification = StoredDataHelper.Noifications.GetLocalNotificationData();
        if (notification != null)
        {
            scheduledNotifications.Add(notification);
            Debug.Log("LocalNotifications: scheduled " + notification.key + " in " + notification.seconds + " s");
        }
    }
}
