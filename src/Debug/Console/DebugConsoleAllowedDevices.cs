/*
 * Decides whether the debug console may show. In the editor it always may. Elsewhere
 * RV.RV.EnableDebugConsole must be true and a marker must exist: a URL that
 * SharedApplication.CheckUrl accepts on iOS, or an installed Android package. The Android result
 * comes back through a callback set up in Start, so a query made before it arrives reads false.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using SA.IOSNative.System;
using SA.Common.Pattern;

public class DebugConsoleAllowedDevices : MonoBehaviour
{
    [SerializeField, Required] private string iosURLToCheck;
    [SerializeField, Required] private string androidAppBundleId;

    private bool isAndroidDebugAppInstalled;

    private void Start()
    {
        //подписываемся на результат проверки пакета
        AndroidNativeUtility.OnPackageCheckResult += delegate (AN_PackageCheckResult res)
        {
            isAndroidDebugAppInstalled = res.IsSucceeded;
        };

        //запускаем проверку пакета
        SA.Common.Pattern.Singleton<AndroidNativeUtility>.Instance.CheckIsPackageInstalled(androidAppBundleId);
    }

    public bool IsCurrentDeviceAllowed()
    {
        if (PlatformRecognition.IsEditor)
        {
            return true;
        }

        if (PlatformRecognition.IsIOSMobile)
        {
            bool isIosDebugAppInstalled = SharedApplication.CheckUrl(iosURLToCheck);
            return RV.RV.EnableDebugConsole && isIosDebugAppInstalled;
        }
        else // android
        {
            // Every platform that is neither the editor nor iOS takes this branch.
            return RV.RV.EnableDebugConsole && isAndroidDebugAppInstalled;
        }
    }
}
