using UnityEngine;

public class SkipTimeButtonsController : MonoBehaviour
{
    public void OnClick1()
    {
        Fabric.Crashlytics.Crashlytics.Crash();
        DebugMethods.SkipTime(1);
    }

    public void OnClick6()
    {
        Fabric.Crashlytics.Crashlytics.ThrowNonFatal();
        DebugMethods.SkipTime(6);
    }
   
    public void OnClick24()
    {
        DebugMethods.SkipTime(24);
    }

    public void OnClick7d()
    {
        DebugMethods.SkipTime(24 * 7);
    }
}
