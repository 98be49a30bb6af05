/*
 * Drives one premium shop button. Init stores the item type and fills the price label; for the
 * pocket booster it also fills the boost text. It then passes two callbacks to the 3D button
 * visuals: one decides whether the button is active, the other restyles it. A click is routed by
 * item type either to a rewarded video, whose reward skips income time, or to a premium purchase
 * request. Call Init before any click or state check, since both branch on the stored item type.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;
using RV;
using System;
using Sirenix.OdinInspector;

public class UIShopPremiumButtonController : MonoBehaviour
{
    #region VARIABLES

    [SerializeField, Required] private TextMeshProUGUI upgradeCostText;
    [SerializeField, Required] private UIOrange3DButtonVisuals uI3DButtonVisuals;
    [SerializeField] private LocalizationParamsManager description;

    Material activeButtonMaterial;
    Material inactiveButtonMaterial;
    ShopItemType shopItemType;

    #endregion

    #region BASE

    public void Init(ShopItemType shopItemType, string itemPrice)
    {
        this.shopItemType = shopItemType;

       if (shopItemType == ShopItemType.PocketBooster)
        {
            RefreshPocketBooster();
        }
        else
        {
            upgradeCostText.SetText(itemPrice);
        }

        // Rebuilds the price label's parent layout immediately, so its size matches the new price
        // text in the same frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(upgradeCostText.transform.parent.GetComponent<RectTransform>());

        // ShouldBeButtonActive is passed as the active-state check and
        // RefreshStuffWhenButtonStateChanged as the restyle callback.
        uI3DButtonVisuals.Init(ShouldBeButtonActive, RefreshStuffWhenButtonStateChanged);
    }

    private void RefreshPocketBooster()
    {
        int productCost = RV.RV.PremiumProductCost(PremiumShopProduct.PocketBooster);
        var level = Singleton<IdleCoreManager>.Instance.UIReader.GetPocketBoosterLevel();

        // The shown boost doubles per level as 2^(level+1): level 0 shows 2 and level 2 shows 8.
        description.SetParameterValue("BOOSTER_BOOST", Mathf.Pow(2, level + 1).ToString(), true);
        upgradeCostText.SetText(productCost.ToString());
    }

    #endregion

    #region CALLBACK

    public void OnBuyButtonClicked()
    {
        if (shopItemType == ShopItemType.ClockAccelerator)
        {
            Singleton<JalvoVio.AdAdapter>.Instance.ShowRewardedVideo(OnClockAcceleratorVideoWatched);
        }

        else if (shopItemType == ShopItemType.ExtraEnginners)
        {
            Singleton<IdleCoreManager>.Instance.UIWriter.TryBuyPremiumProduct(PremiumShopProduct.ExtraEngineers);
        }

        else if (shopItemType == ShopItemType.PocketBooster)
        {
            Singleton<IdleCoreManager>.Instance.UIWriter.TryBuyPremiumProduct(PremiumShopProduct.PocketBooster);

            // Refreshes after every purchase attempt, whether or not it succeeded, so the label
            // and cost match the current booster level.
            RefreshPocketBooster();
        }

        else if (shopItemType == ShopItemType.TimeSkipper)
        {
            Singleton<IdleCoreManager>.Instance.UIWriter.TryBuyPremiumProduct(PremiumShopProduct.TimeSkipper);
        }
    }

    void OnClockAcceleratorVideoWatched(bool shouldReward)
    {
        // Only a rewarded result logs the event and skips time; a false result does nothing.
        if (shouldReward)
        {
            SelbeDor.Offers.ClockAccelerator.Collected.LogEvent();
            IdleCore.IncomeCalculator.OnTimeSkip.Invoke(TimeSpan.FromMinutes(RV.RV.ClockAcceleratorMinutesToSkip));
        }
    }

    #endregion

    #region PRIVATE

    #region BUTTON VISUALS

    private bool ShouldBeButtonActive()
    {
        // A premium item is active only when the balance covers its cost: a balance of 50 against
        // a cost of 50 is active, and 49 is not.
        if (shopItemType == ShopItemType.ClockAccelerator)
        {
             return Singleton<JalvoVio.AdAdapter>.Instance.IsRewardedVideoReady();
        }
        
        else if (shopItemType == ShopItemType.ExtraEnginners)
        {
             int premiumCurrency = Singleton<PremiumCurrencyAccess>.Instance.CurrencyAmmount;
             int cost = RV.RV.PremiumProductCost(PremiumShopProduct.ExtraEngineers);

             return premiumCurrency >= cost;
        }
        
        else if (shopItemType == ShopItemType.PocketBooster)
        {
             int premiumCurrency = Singleton<PremiumCurrencyAccess>.Instance.CurrencyAmmount;
             var cost = RV.RV.PremiumProductCost(PremiumShopProduct.PocketBooster);

             return premiumCurrency >= cost;
        }

        else if (shopItemType == ShopItemType.TimeSkipper)
        {
            int premiumCurrency = Singleton<PremiumCurrencyAccess>.Instance.CurrencyAmmount;
            int cost = RV.RV.PremiumProductCost(PremiumShopProduct.TimeSkipper);

            return premiumCurrency >= cost;
        }

        // Any other item type counts as active.
        return true;
    }

    public void RefreshStuffWhenButtonStateChanged(bool active, UITheme theme)
    {
        // Uses the grey button text color for the cost while the button is inactive.
        upgradeCostText.color = active ? theme.ScreenPanelUpgradeButtonCostTextColor : theme.GeneralGreyButtonTextColor;
    }

    #endregion

    #endregion
}
