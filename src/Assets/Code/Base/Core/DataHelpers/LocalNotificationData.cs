// One local notification to schedule: in how many seconds, and the key of its text.
public class LocalNotificationData
{
    public float seconds;
    public string key;

    public LocalNotificationData(float seconds, string key)
    {
        this.seconds = seconds;
        this.key = key;
    }
}
