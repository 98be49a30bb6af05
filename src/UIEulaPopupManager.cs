/*
 * Drives the EULA popup. Init passes the user ID to the visuals, Show displays them and logs a
 * milestone. Agreeing records acceptance, logs it, clears the popup-active flag and hides the
 * popup.
 */
using UnityEngine;
using IdleCore;
using Sirenix.OdinInspector;

public class UIEulaPopupManager : MonoBehaviour
{
    [SerializeField, Required]
    private UIEulaPopupVisualManager visualManager;
    [SerializeField, Required]
    private Tutorial.TutorialController tutorialController;
    #region API
    public void Init()
    {
        visualManager.Init(CommonMethods.GetUserID());
    }

    public void Show()
    {
        visualManager.Show();
        SelbeDor.Milestones.EulaShowed.LogEvent();
    }

    public void OnAgreeButton()
    {
        DeviceData.IsGDPRAccepted = true;
        SelbeDor.Milestones.EulaAccepted.LogEvent();
        PopupManager.Instance.IsAnyPopUpActive = false;
        visualManager.Hide();
        // Only the first acceptance resets the tutorial part timer. The flag is cleared
        // afterwards, so later accepts skip the reset.
        if (DeviceData.IsFirstGDPRAcceptTry)
        {
            tutorialController.ResetCurrentPartStartTime();
        }
        DeviceData.IsFirstGDPRAcceptTry = false;
    }
    #endregion
}
