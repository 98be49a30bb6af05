/*
 * Debug buttons that each advance time through DebugMethods.SkipTime by 1, 6, 24 or 24 × 7 hours.
 */
using UnityEngine;

public class SkipTimeButtonsController : MonoBehaviour
{
    public void OnClick1()
    {
        DebugMethods.SkipTime(1);
    }

    public void OnClick6()
    {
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
