/*
 * Sets a 60 fps target on iOS devices in Awake; other platforms keep their default.
 */
using UnityEngine;
using Sirenix.OdinInspector;

public class FrameRateSetter : MonoBehaviour
{
    private void Awake()
    {
        if (PlatformRecognition.IsIOSMobile)
        {
            Application.targetFrameRate = 60;
        }
        
    }
}
