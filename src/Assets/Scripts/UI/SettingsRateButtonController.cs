/*
 * Rate button in the settings popup: recolors itself from the world's UIVisualInfo and, when
 * clicked, marks the game as rated and opens the store listing.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SettingsRateButtonController : MonoBehaviour
{
    [SerializeField]
    private Button button;    
    [SerializeField]
    private Image buttonMainBG;
    [SerializeField]
    private Image buttonSecondBG;
    [SerializeField]
    private TextMeshProUGUI rateButtonText;

    public void OnClick()
    {
        DeviceData.WasGameRatedByUser = true;

        // Unlike the rate-us popup, this leaves LastRateUsPopup alone and closes nothing; outside
        // the editor and Android only the flag changes.
        if (PlatformRecognition.IsEditor)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.idleskies");
        }
        else if (PlatformRecognition.IsAndroidDevice)
        {
            Application.OpenURL("market://details?id=com.examplestudio.idleskies");
        }
    }

    public void RefreshVisual(UIVisualInfo info)
    {
        buttonMainBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        buttonMainBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        buttonSecondBG.color = info.UpgradeButtonPressedBG;
        rateButtonText.color = info.TextsColor;
    }
}
