/*
 * Controller for the settings screen. Init sets up the visuals with the user ID, wires or removes
 * the hidden debug-console button, hides the screen and shows the stored music and SFX states.
 * Each button handler reads or changes DeviceData or other singletons, updates the visuals where
 * needed and logs milestone events. Hide clears PopupManager's IsAnyPopUpActive, so skipping the
 * tutorial clears it too.
 */
using Sirenix.OdinInspector;
using Tutorial;
using UnityEngine;
using UnityEngine.UI;

public class UISettingsScreenManager : MonoBehaviour
{
    [SerializeField, Required] private UISettingsScreenVisualManager visualManager;
    [SerializeField, Required] private Button hiddenDebugConsoleButton;
    [SerializeField, Required] private GameObject holder;
    [SerializeField, Required] private TutorialController tutorialController;

    public void Init()
    {
        visualManager.Init(CommonMethods.GetUserID());
        SetDebugConsoleButton();
        Hide();

        visualManager.SetMusicState(DeviceData.Music);
        visualManager.SetSfxState(DeviceData.SFX);
    }

    public void Show()
    {
        holder.SetActive(true);

        SelbeDor.Milestones.SettingsOpened.LogEvent();
    }

    public void Hide()
    {
        holder.SetActive(false);
        PopupManager.Instance.IsAnyPopUpActive = false;
    }

    /// <summary>
    /// Flips the stored setting and mirrors it in the icons, logging an event only when music is
    /// turned off. The SFX toggle below follows the same pattern.
    /// </summary>
    public void OnMusicToggleButton()
    {
        DeviceData.Music = !DeviceData.Music;
        visualManager.SetMusicState(DeviceData.Music);

        if (DeviceData.Music == false)
            SelbeDor.Milestones.MusicDisabled.LogEvent();
    }

    public void OnSFXToggleButton()
    {
        DeviceData.SFX = !DeviceData.SFX;
        visualManager.SetSfxState(DeviceData.SFX);
        
        if (DeviceData.SFX == false)
            SelbeDor.Milestones.SFXDisabled.LogEvent();
    }

    public void OnPrivacyPolicyButton()
    {
        Application.OpenURL(RV.RV.PrivacyPolicyUrl);
    }


    public void OnTermsOfServiceButton()
    {
        Application.OpenURL(RV.RV.TermsOfServiceUrl);
    }

    public void OnRestorePurchasesButton()
    {
        // On other platforms the button does nothing.
        if (PlatformRecognition.IsAppleDevice)
            InAppManager.Instance.RestorePurchases();
    }

    public void OnSkipTutorialButton()
    {
        tutorialController.SkipTutorial();
        Hide();

        SelbeDor.Milestones.TutorialSkippedByUser.LogEvent();
    }

    /// <summary>
    /// Withdraws consent in three places (the CA opt-out, the ad adapter and the stored GDPR flag)
    /// before asking PopupManager to show its withdraw-consent popup.
    /// </summary>
    public void OnWithdrawConsentButton()
    {
        CA.CA.Instance.SetOptOut(true);
        Singleton<JalvoVio.AdAdapter>.Instance.SetConsent(isConsentGiven: false);
        DeviceData.IsGDPRAccepted = false;
        PopupManager.Instance.TryDisplayWithdrawConsentPopup();
    }

    public void OnUserIDButton()
    {
        // Copies two lines, the user ID and then the device ID, to the clipboard.
        UniClipboard.SetText($"user id: {CommonMethods.GetUserID()}{System.Environment.NewLine}device id: {CommonMethods.GetDeviceID()}");
    }

    public void OnAchievmentsButton()
    {
        // An unauthenticated user is only sent to Login, and achievements are not shown on the
        // same press.
        if(Singleton<JalvoVio.RankingCloudAdapter>.Instance.p_rankingInstance.p_IsAuthenticated)
            Singleton<JalvoVio.RankingCloudAdapter>.Instance.p_rankingInstance.ShowAchievements();
        else
            Singleton<JalvoVio.RankingCloudAdapter>.Instance.p_rankingInstance.Login();
    }

    private void SetDebugConsoleButton()
    {
        // Without a console manager that allows it, the button's GameObject is destroyed, so it
        // cannot be tapped.
        if (Singleton<DebugConsoleManager>.Instance != null && Singleton<DebugConsoleManager>.Instance.IsConsoleAllowed())
        {
            hiddenDebugConsoleButton.onClick.AddListener(Singleton<DebugConsoleManager>.Instance.TryShowConsolePanel);
        }
        else
        {
            Destroy(hiddenDebugConsoleButton.gameObject);
        }
    }
}
