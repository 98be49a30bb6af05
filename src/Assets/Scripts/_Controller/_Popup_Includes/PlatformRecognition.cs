/*
 * Answers static questions about the running device from Application.platform, the screen's pixel
 * size and its DPI. Ratio checks pick the nearer of two reference aspect ratios, and the per-model
 * iPhone and iPad checks match exact pixel sizes in either orientation, passing in the editor too.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class PlatformRecognition
{
    public static bool IsMobile {
        get {
            return Application.platform == RuntimePlatform.Android || 
                   Application.platform == RuntimePlatform.IPhonePlayer;
        }
    }

    public static bool IsTablet {
        get {
            // Width over height picks the nearer of 0.75 and 0.5625, so any ratio above their
            // midpoint 0.65625 counts: 1536x2048 gives 0.75 and is a tablet, 1080x1920 gives
            // 0.5625 and is not, and every landscape screen lies above the midpoint.
            var ratio = (float)Screen.width / (float)Screen.height;
            var tabletRatio = 3f / 4;
            var phoneRatio = 9 / 16f;

            return Mathf.Abs(ratio - tabletRatio) < Mathf.Abs(ratio - phoneRatio);
        }
    }

    public static bool IsPhone {
        get {
            return ScreenSizeInInches <= 6.5f;
        }
    }

    public static float ScreenSizeInInches {
        get {
            var height = Screen.height;
            var width = Screen.width;
            // Pixel diagonal over dots per inch: 1125x2436 gives a diagonal of about 2683 pixels,
            // which at 400 dpi is about 6.71 inches, above the 6.5 limit used by IsPhone.
            var diag = Mathf.Sqrt(height * height + width * width);

            return diag / Screen.dpi;
        }
    }

    public static bool IsTV {
        get {
            // True for every platform other than Android and iPhone, including tvOS, the editors
            // and desktop players.
            return !IsMobile;
        }
    }

    public static bool IsAppleDevice {
        get {
            return Application.platform == RuntimePlatform.IPhonePlayer ||
                   Application.platform == RuntimePlatform.tvOS;
        }
    }

    public static bool IsAndroidDevice {
        get {
            return Application.platform == RuntimePlatform.Android;
        }
    }

    public static bool IsAndroidTV {
        get {
            return IsTV && IsAndroidDevice;
        }
    }

    public static bool IsAppleTV {
        get {
            return Application.platform == RuntimePlatform.tvOS;
        }
    }

    public static bool IsAndroidMobile {
        get {
            return IsMobile && IsAndroidDevice;
        }
    }

    public static bool IsIOSMobile {
        get {
            return Application.platform == RuntimePlatform.IPhonePlayer;
        }
    }

    public static bool IsEditor {
        get {
            return Application.platform == RuntimePlatform.OSXEditor ||
                   Application.platform == RuntimePlatform.WindowsEditor;
        }
    }

    public static bool IsPlaying {
        get { return Application.isPlaying; }
    }

    public static bool IsMacEditor {
        get {
            return Application.platform == RuntimePlatform.OSXEditor;
        }
    }

    public static bool IsRatio_1_2 {
        get {
            // Picks the nearer of 0.5 and 0.5625, so it is true only below 0.53125: 1125x2436
            // gives about 0.462 and passes, while 1080x1920 and any landscape screen do not.
            float ratio = (float)Screen.width/ (float)Screen.height;
            float iPhone11ProMaxRatio = 1 / 2f;
            float iPhoneXsRatio = 9 / 16f;

            return Mathf.Abs(ratio - iPhone11ProMaxRatio) < Mathf.Abs(ratio - iPhoneXsRatio);
        }
    }

    public static bool HasIphoneNotch {
        get {
            return IsIPhoneXorXs || IsIPhoneXsMax || IsIPhoneXR || TempHasNotch;
        }
    }

    public static bool TempHasNotch {
        get {
            // Height over width, so only portrait screens can pass: 1125x2436 gives about 2.165
            // and passes, 1080x1920 gives about 1.78 and fails.
            return (IsIOSMobile || IsEditor) && ((float)Screen.height / (float)Screen.width >= 2.1111112f);
        }
    }

    public static bool IsIPhoneXorXs {
        get {
            return (IsIOSMobile || IsEditor) && HasResolution(1125, 2436);
        }
    }

    public static bool IsIPhoneXsMax {
        get {
            return (IsIOSMobile || IsEditor) && HasResolution(1242, 2688);
        }
    }

    public static bool IsIPhoneXR {
        get {
            return (IsIOSMobile || IsEditor) && HasResolution(828, 1792);
        }
    }

    private static bool HasResolution(int dim1, int dim2)
    {
        // Both pairs are sorted into short side and long side, so a 2436x1125 screen matches
        // HasResolution(1125, 2436) just as 1125x2436 does.
        int min1 = Mathf.Min(dim1, dim2);
        int max1 = Mathf.Max(dim1, dim2);
        
        int min2 = Mathf.Min(Screen.width, Screen.height);
        int max2 = Mathf.Max(Screen.width, Screen.height);

        return (min1 == min2 && max1 == max2);
    }

    public static bool IsIPadPro_12_9 {
        get {
            if (IsIOSMobile || IsEditor) {
                // Only these exact pixel sizes match, in either orientation.
                if ((Screen.width == 2048 && Screen.height == 2732) ||
                    (Screen.width == 2732 && Screen.height == 2048)) {
                    return true;
                }
            }

            return false;
        }
    }

    public static bool IsIPad_9_7 {
        get {
            if (IsIOSMobile || IsEditor) {
                if ((Screen.width == 1536 && Screen.height == 2048) ||
                    (Screen.width == 2048 && Screen.height == 1536)) {
                    return true;
                }
            }

            return false;
        }
    }
}
