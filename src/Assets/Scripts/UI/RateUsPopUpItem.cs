/*
 * Shows the rate-us prompt, colors its buttons from the current world's UIVisualInfo, and records
 * the player's answer in DeviceData. Refresh must run before the popup is shown so the message and
 * colors are set. Both button handlers stamp LastRateUsPopup with the current UTC time, then close
 * through DisableObject, which also tells PopupManager that no popup is active. Only the rate
 * button sets WasGameRatedByUser and opens the store listing.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RateUsPopUpItem : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI messageText;
    [SerializeField]
    private GameObject rateUsButton;
    [SerializeField]
    private Image rateUsButtonMainBG;
    [SerializeField]
    private Image rateUsButtonPressedBG;
    [SerializeField]
    private GameObject noThanksButton;
    [SerializeField]
    private Image noThanksButtonMainBG;
    [SerializeField]
    private Image noThanksButtonPressedBG;
    [SerializeField]
    private Image popUpImage;
    [SerializeField]
    private Image popUpIcon;
    [SerializeField]
    private TextMeshProUGUI rateUsButtonText;
    [SerializeField]
    private TextMeshProUGUI noThanksButtonText;

    public Image PopUpImage { get => popUpImage;
        set => popUpImage = value; }

    public Sprite PopUpIcon { get => popUpIcon.sprite;  
        set => popUpIcon.sprite = value; }
    
    public void Refresh(UIVisualInfo info)
    {
        // With no format arguments string.Format returns the text unchanged; the b tags are
        // TextMeshPro rich text that bold the star count.
        messageText.text = string.Format("ENJOYING OUR GAME?\nRATE US <b>5 STARS</b>!");

        RefreshVisual(info);
    }

    public void OnRateUsButtonClicked()
    {
        DeviceData.WasGameRatedByUser = true;
        DeviceData.LastRateUsPopup = DateTime.UtcNow;
        
        // The editor opens the web listing and Android devices use the market scheme; any other
        // platform opens nothing but still records the rating and closes.
        if (PlatformRecognition.IsEditor)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.idleskies");
        }
        else if (PlatformRecognition.IsAndroidDevice)
        {
            Application.OpenURL("market://details?id=com.examplestudio.idleskies");
        }

        DisableObject();
    }

    public void OnIgnoreButtonClicked()
    {
        // Declining only updates the timestamp, so WasGameRatedByUser keeps its earlier value.
        DeviceData.LastRateUsPopup = DateTime.UtcNow;
        DisableObject();
    }

    private void RefreshVisual(UIVisualInfo info)
    {
        rateUsButtonMainBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        rateUsButtonMainBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        rateUsButtonPressedBG.color = info.UpgradeButtonPressedBG;
        noThanksButtonMainBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        noThanksButtonMainBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        noThanksButtonPressedBG.color = info.UpgradeButtonPressedBG;
        rateUsButtonText.color = info.TextsColor;
        noThanksButtonText.color = info.TextsColor;
    }

    private void DisableObject()
    {
        PopupManager.Instance.IsAnyPopUpActive = false;
        gameObject.SetActive(false);
    }
}
