/*
 * Runs the speed-up popup. Show marks it active, logs a display event for the free or video
 * variant and passes the offer to the visuals. Each successful claim ends in
 * ApplyMultiplierAndHide, which invokes the applyMultiplier callback, logs the collection with its
 * claim type and price, and hides the popup. Hide always calls skipOffer, then clears isActive and
 * PopupManager's popup flag, so Init must run before any button is used.
 */
using System;
using static SelbeDor.Offers;
using JalvoVio;
using IdleCore;
using RV;
using Sirenix.OdinInspector;
using UnityEngine;

public class UISpeedUpPopupManager : MonoBehaviour
{
    #region VARIABLES

    [SerializeField, Required] private UISpeedUpPopupVisualManager visualManager;
    private Action applyMultiplier;
    private Action skipOffer;
    private bool isFree;
    /// <summary>
    /// True from Show until Hide; UISpeedUpManager reads it through IsActive to pause its Update
    /// logic.
    /// </summary>
    private bool isActive;

    #endregion

    #region BASE

    public void Init(Action applyMultiplier, Action skipOffer)
    {
        this.applyMultiplier = applyMultiplier;
        this.skipOffer = skipOffer;

        visualManager.Init(ShouldBeVideoButtonActive, ShouldBeCurrencyButtonActive);
    }

    public void Show(bool isFree, int multiplier, int seconds, bool isTutorialSpeedUp)
    {
        this.isFree = isFree;

        isActive = true;

        if(isFree)
        {
            SelbeDor.Speedup.SpeedupFree.DisplayedPopup.LogEvent();
        }
        else
        {
            SelbeDor.Speedup.SpeedupVideo.DisplayedPopup.LogEvent();
        }

        visualManager.Show(isFree, multiplier, seconds);
    }

    #endregion

    #region CALLBACK

    /// <summary>
    /// The collection milestone is logged only for the free variant; the claim is applied either
    /// way.
    /// </summary>
    public void OnFreeButton()
    {
        if (isFree)
        {
            SelbeDor.Milestones.SpeedUpCollectedByUserFree.LogEvent();
        }

        ApplyMultiplierAndHide(SpeedupOffer.SpeedupClaimType.Free, 0);
    }

    /// <summary>
    /// When no rewarded video is ready, nothing happens and the popup stays open.
    /// </summary>
    public void OnVideoButton()
    {
        if (Singleton<AdAdapter>.Instance.IsRewardedVideoReady())
        {
            Singleton<AdAdapter>.Instance.ShowRewardedVideo(OnVideoWatched);
        }
    }

    public void OnCurrencyButton()
    {
        Singleton<IdleCoreManager>.Instance.UIWriter.TrySkipVideoWithCurrency(PremiumCurrencyAccess.OfferWithPremiumCurrency.Speedup);
        ApplyMultiplierAndHide(SpeedupOffer.SpeedupClaimType.PremiumCurrency, RV.RV.VideoSkipPremiumCashCost);
    }

    public void OnCloseButton()
    {
        if(isFree)
        {
            SelbeDor.Speedup.SpeedupFree.SkippedPopup.LogEvent();
        }
        else
        {
            SelbeDor.Speedup.SpeedupVideo.SkippedPopup.LogEvent();
        }

        Hide();
    }

    #endregion

    #region PRIVATE

    private void Hide()
    {
        // Calling skipOffer on every hide, claims included, backdates the manager's display stamp.
        // After a claim, the fresh collection time keeps the button up for the bonus.
        skipOffer();

        visualManager.Hide();
        isActive = false;
        PopupManager.Instance.IsAnyPopUpActive = false;
    }

    private void OnVideoWatched(bool fully)
    {
        // An unfinished video counts as a skip: it logs skip events and closes the popup without
        // applying the bonus.
        if (fully)
        {
            ApplyMultiplierAndHide(SpeedupOffer.SpeedupClaimType.VideoAd, 0);

            if (!isFree)
            {
                SelbeDor.Milestones.SpeedUpCollectedByUserVideo.LogEvent();
            }
        }
        else
        {
            SelbeDor.Offers.SpeedupOffer.Skipped.LogEvent();
            SelbeDor.Speedup.SpeedupVideo.SkippedPopup.LogEvent();
            Hide();
        }
    }

    private void ApplyMultiplierAndHide(SpeedupOffer.SpeedupClaimType claimType, int premiumCurrencyPrice)
    {
        // applyMultiplier runs before Hide, so the collection time is stamped before skipOffer
        // backdates the display time.
        applyMultiplier();
        
        if(isFree)
        {
            SelbeDor.Speedup.SpeedupFree.Collected.LogEvent();
        }
        else
        {
            SelbeDor.Speedup.SpeedupVideo.Collected.LogEvent();
        }

        SelbeDor.Offers.SpeedupOffer.Collected.LogEvent(claimType, premiumCurrencyPrice);
        Hide();
    }

    #region PUBLIC

    public GameObject GetClaimForFreeButton()
    {
        return visualManager.GetClaimForFreeButton();
    }

    public bool IsActive()
    {
        return isActive;
    }

    #endregion

    #region BUTTON VISUALS

    private bool ShouldBeVideoButtonActive()
    {
        return Singleton<AdAdapter>.Instance.IsRewardedVideoReady();
    }

    private bool ShouldBeCurrencyButtonActive()
    {
        int premiumCurrency = Singleton<PremiumCurrencyAccess>.Instance.CurrencyAmmount;
        int cost = RV.RV.VideoSkipPremiumCashCost;

        // Example: with a cost of 50, holding 40 gives false and holding 50 gives true.
        return premiumCurrency >= cost;
    }

    #endregion

    #endregion
}
