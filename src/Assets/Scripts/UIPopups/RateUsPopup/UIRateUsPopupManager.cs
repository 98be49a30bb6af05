/*
 * Drives the rate-us popup. Init and Show pass through to the visual manager, and Show also stores
 * the current UTC time in DeviceData.LastRateUsPopup. Both buttons end in Hide, which hides the
 * visuals and clears PopupManager's IsAnyPopUpActive flag.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class UIRateUsPopupManager : MonoBehaviour
{
    [SerializeField, Required] private UIRateUsPopupVisualManager visualManager;

    private const string EDITOR_SHOP_URL = "https://play.google.com/store/apps/details?id=YOUR_APP_ID";
    private const string MARKET_URL = "market://details?id=YOUR_APP_ID";

    public void Init()
    {
        visualManager.Init();
    }

    public void Show()
    {
        DeviceData.LastRateUsPopup = System.DateTime.UtcNow;
        visualManager.Show();
    }

    /// <summary>
    /// Sets the cloud flag and the device flag first, then opens the editor web URL or the device
    /// market URL depending on the platform.
    /// </summary>
    public void OnRateNowButton()
    {
        StoredData.CloudData.CommonVariables.WasRateNowClicked = true;
        DeviceData.WasGameRatedByUser = true;
        
        if (PlatformRecognition.IsEditor)
            Application.OpenURL(EDITOR_SHOP_URL);
        else
            Application.OpenURL(MARKET_URL);

        Hide();
    }

    public void OnCloseButton()
    {
        Hide();
    }

    private void Hide()
    {
        visualManager.Hide();
        PopupManager.Instance.IsAnyPopUpActive = false;
    }
}
