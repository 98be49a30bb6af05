/*
 * Runs two free shop offers: a daily gift on a cooldown and a gem stack earned by watching a
 * rewarded video. Init caches the last gift time and registers ShouldBeButtonActive with the
 * button visuals. Through IsDailyGiftActive, that check also writes the remaining cooldown and a
 * matching description term into the localized text. A gift claim stamps the time and adds gems,
 * while the video path adds gems only from the ad callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Stores;
using System;
using I2.Loc;
using RV;
using Sirenix.OdinInspector;

public class UIShopSpecialElementButtonController : MonoBehaviour
{
    #region VARIABLES

    [SerializeField, Required] private UIOrange3DButtonVisuals uI3DButtonVisuals;
    [SerializeField, Required] private LocalizationParamsManager dailyGiftTimeParams;
    [SerializeField, Required] private Localize dailyGiftDescLocalize;

    private Material activeButtonMaterial;
    Material inactiveButtonMaterial;
    private ShopItemType shopItemType;
    /// <summary>
    /// Copy of DeviceData.LastDailyGiftTime, updated by Init and by each claim, and read by the
    /// cooldown check.
    /// </summary>
    private DateTime cachedLastDailyGiftTime;

    #endregion

    #region BASE

    public void Init(ShopItemType shopItemType)
    {
        this.shopItemType = shopItemType;
        cachedLastDailyGiftTime = DeviceData.LastDailyGiftTime;

        uI3DButtonVisuals.Init(ShouldBeButtonActive, RefreshStuffWhenButtonStateChanged);
    }

    #endregion

    #region CALLBACK

    public void OnBuyButtonClicked()
    {
        if (shopItemType == ShopItemType.DailyGift)
        {
            if (Tutorial.TutorialController.IsEnable == false)
            {
                SelbeDor.Milestones.DailyGiftCollectedByUser.LogEvent();
            }

            DeviceData.LastDailyGiftTime = LandaTia.UtcNow;
            // Refreshing the cache right after the claim makes IsDailyGiftActive see the new
            // cooldown at once.
            cachedLastDailyGiftTime = DeviceData.LastDailyGiftTime;
            Singleton<PremiumCurrencyAccess>.Instance.AddTransaction(RV.RV.GemsStackPremiumCashAmountToAdd, shopItemType.ToString(), PremiumCurrencyAccess.TransactionSource.DailyGift);
            SelbeDor.GameInfo.DailyGiftCollected.LogEvent();
        }

        else if (shopItemType == ShopItemType.GemsStack)
        {
            Singleton<JalvoVio.AdAdapter>.Instance.ShowRewardedVideo(OnGemsVideoWatched);
        }
    }

    /// <summary>
    /// Gems and events are granted only when the callback reports shouldReward; otherwise nothing
    /// happens.
    /// </summary>
    private void OnGemsVideoWatched(bool shouldReward)
    {
         if (shouldReward)
        {
            Singleton<PremiumCurrencyAccess>.Instance.AddTransaction(RV.RV.GemsStackPremiumCashAmountToAdd, shopItemType.ToString(), PremiumCurrencyAccess.TransactionSource.VideoAd);
            SelbeDor.Offers.GemsStack.Collected.LogEvent();
            SelbeDor.Milestones.GemsStackCollectedByUser.LogEvent();
        }
    }

    #endregion

    #region PRIVATE

    #region BUTTON VISUALS

    private bool ShouldBeButtonActive()
    {
        if (shopItemType == ShopItemType.DailyGift)
        {
            return IsDailyGiftActive();
        }

        else if (shopItemType == ShopItemType.GemsStack)
        {
            return Singleton<JalvoVio.AdAdapter>.Instance.IsRewardedVideoReady();
        } 
        
        Debug.LogError("Bad State");
        return false;
    }

    public void RefreshStuffWhenButtonStateChanged(bool active, UITheme theme)
    {
    }

    /// <summary>
    /// Time left is the cooldown end minus now. TimeSpan.Hours and Minutes are components, so 26
    /// hours left would show as 2 hours. Example: with DailyGiftSecondsBetween at 86400 and a claim
    /// 20h30m ago, 3h30m remain, giving HOURS "3" and MINUTES "30", and the gift is inactive. It
    /// becomes active only once now is strictly past the cooldown end.
    /// </summary>
    public bool IsDailyGiftActive()
    {
        var timeLeft = cachedLastDailyGiftTime.AddSeconds(DBs.ShopPrices.DailyGiftSecondsBetween) - LandaTia.UtcNow;

        dailyGiftTimeParams.SetParameterValue("HOURS", timeLeft.Hours.ToString(), true);
        dailyGiftTimeParams.SetParameterValue("MINUTES", timeLeft.Minutes.ToString(), true);

        var active = LandaTia.UtcNow > cachedLastDailyGiftTime.AddSeconds(DBs.ShopPrices.DailyGiftSecondsBetween);
        
        if(active)
        {
            dailyGiftDescLocalize.SetTerm(TermManager.DailyGiftAvailable);
        }
        else
        {
            dailyGiftDescLocalize.SetTerm(TermManager.DailyGiftNope);
        }

        return active;
    }

    #endregion

    #endregion
}
