/*
 * Offers bonus engineers after a reset in exchange for watching a rewarded video. Show works out
 * the bonus from the engineers gained and displays the popup only when the bonus is at least one;
 * otherwise it hides at once. A fully watched video adds the stored bonus and hides the popup.
 * Closing logs a skip and hides it.
 */
using IdleCore;
using Sirenix.OdinInspector;
using UnityEngine;

public class UIResetOfferPopupManager : MonoBehaviour
{
    [SerializeField, Required] private UIResetOfferPopupVisualManager visualManager;

    private Cash bonusToAddAfterVideoWatched;
    private const double minimalBonusEngineersRequiredToShowOffer = 1;

    public void Init()
    {
        // Passes ad readiness as a delegate, so the visual manager can query it itself.
        visualManager.Init(ShouldBeVideoButtonActive);
    }

    public void Show(Cash engineersGained)
    {
        // For example, 7 engineers with a 0.1 multiplier gives 0.7, which floors to 0, so the
        // popup is hidden instead.
        bonusToAddAfterVideoWatched = (Cash)System.Math.Floor(engineersGained.Value * DBs.CommonSettings.ResetOfferEngineersBonusMultiplier);

        if (bonusToAddAfterVideoWatched.Value >= minimalBonusEngineersRequiredToShowOffer)
            visualManager.Show(bonusToAddAfterVideoWatched);
        else
            Hide();
    }

    public void OnVideoButton()
    {
        // When no video is ready, the press does nothing.
        if (Singleton<JalvoVio.AdAdapter>.Instance.IsRewardedVideoReady())
            Singleton<JalvoVio.AdAdapter>.Instance.ShowRewardedVideo(OnVideoWatched);
    }

    public void OnCloseButton()
    {
        SelbeDor.Offers.ResetBonus.Skipped.LogEvent();

        Hide();
    }

    private void Hide()
    {
        visualManager.Hide();
        // Clears the shared flag that marks a popup as open.
        PopupManager.Instance.IsAnyPopUpActive = false;
    }

    private void OnVideoWatched(bool wasFullyWatched)
    {
        // A partial watch logs a skip but leaves the popup open, so the player can try again.
        if (wasFullyWatched)
            ApplyBonusAndHide();
        else
            SelbeDor.Offers.ResetBonus.Skipped.LogEvent();
    }

    private void ApplyBonusAndHide()
    {
        SelbeDor.Offers.ResetBonus.Collected.LogEvent();

        Singleton<IdleCoreManager>.Instance.UIWriter.AddEngineers(bonusToAddAfterVideoWatched.Value);

        // Zeroed after payout so the bonus is not kept for a later call.
        bonusToAddAfterVideoWatched = (Cash)0;

        Hide();
    }

    private bool ShouldBeVideoButtonActive()
    {
        return Singleton<JalvoVio.AdAdapter>.Instance.IsRewardedVideoReady();
    }
}
