// Schedules the local notifications again, as when their language changed.
public class LocalNotificationController : Singleton<LocalNotificationController>
{
    public void Reschedule()
    {
        Singleton<LocalNotificationAdapter>.Instance.ScheduleNotifications();
    }
}
