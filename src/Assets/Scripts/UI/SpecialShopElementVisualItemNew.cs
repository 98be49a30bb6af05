/*
 * Shows one shop entry whose behaviour depends on its configured item type. Init fills a
 * gem-amount parameter on either the name or the target localization, picked by that type, then
 * hands the type to the button controller. RefreshTheme recolors both texts and both backgrounds
 * from a theme.
 */
using I2.Loc;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SpecialShopElementVisualItemNew : UIShopVisualItem, IShopItem
{
    [SerializeField]
    [Required]
    private TextMeshProUGUI nameText;

    [SerializeField]
    [Required]
    private TextMeshProUGUI targetNameText;

    [SerializeField]
    [Required]
    private Image bg;

    [SerializeField]
    [Required]
    private Image iconBG;

    [SerializeField]
    [Required]
    private UIShopSpecialElementButtonController buttonController;

    [SerializeField]
    [Required]
    private Localize localizeName;

    [SerializeField]
    [Required]
    private Localize localizeTarget;

    [SerializeField]
    private ShopItemType shopItemType;

    /// <summary>
    /// Explicit interface implementation, so Init can only be called through an IShopItem
    /// reference.
    /// </summary>
    void IShopItem.Init()
    {
        // Both branches insert the same gem amount. DailyGift sets it in the name text and
        // GemsStack in the target text; any other type leaves both texts unchanged.
        if(shopItemType == ShopItemType.DailyGift)
        {
            localizeName.GetComponent<LocalizationParamsManager>().SetParameterValue("GEMS_AMOUNT", RV.RV.GemsStackPremiumCashAmountToAdd.ToString(), true);
		}
        else if(shopItemType == ShopItemType.GemsStack)
		{
            localizeTarget.GetComponent<LocalizationParamsManager>().SetParameterValue("BONUS_GEMS", RV.RV.GemsStackPremiumCashAmountToAdd.ToString(), true);
		}

        // Runs for every item type, after any parameter has been set.
        buttonController.Init(shopItemType);
    }

    public override void InitialSetup()
    {
    }

    public override void RefreshTheme(UITheme theme)
    {
        nameText.color = theme.ShopScreenElemNameTextColor;
        targetNameText.color = theme.ShopScreenElemTargetTextColor;
        bg.color = theme.ShopScreenElemBg;
        iconBG.color = theme.ShopScreenIconBg;
    }
}
