/*
 * Shows one premium shop entry whose product is picked by the serialized shopItemType. Init maps
 * that type to a premium product, turns its cost into text and passes the type and price to the
 * buy-button controller, while RefreshTheme recolours texts and backgrounds from a UI theme. For
 * the extra-engineers entry, Update rewrites a localization parameter every frame with the
 * engineer count.
 */
using I2.Loc;
using IdleCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class ShopPremiumVisualItemNew : UIShopVisualItem, IShopItem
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
    private UIShopPremiumButtonController buttonController;
    [SerializeField]
    [Required]
    private Localize localizeName;
    [SerializeField]
    [Required]
    private Localize localizeTarget;
    [SerializeField]
    private ShopItemType shopItemType;
    [SerializeField]
    [Required]
    private LocalizationParamsManager paramsManager;

    void IShopItem.Init()
    {
        // Types other than the three handled below pass an empty price to the button controller.
        string price = string.Empty;
        if (shopItemType == ShopItemType.ExtraEnginners)
        {
            price = RV.RV.PremiumProductCost(PremiumShopProduct.ExtraEngineers).ToString();
        }
        else if (shopItemType == ShopItemType.PocketBooster)
        {
            price = RV.RV.PremiumProductCost(PremiumShopProduct.PocketBooster).ToString();
        }
        else if (shopItemType == ShopItemType.TimeSkipper)
        {
            price = RV.RV.PremiumProductCost(PremiumShopProduct.TimeSkipper).ToString();
        }
        buttonController.Init(shopItemType, price);
    }

    public override void InitialSetup()
    {
    }

    public override void RefreshTheme(UITheme theme)
    {
        nameText.color = theme.UpgradesScreenElemNameTextColor;
        targetNameText.color = theme.UpgradesScreenElemTargetTextColor;
        bg.color = theme.UpgradesScreenElemBg;
        iconBG.color = theme.UpgradesScreenIconBg;
    }

    protected void Update()
    {
        RefreshEngineersText();
    }

    private void RefreshEngineersText()
    {
        if (shopItemType == ShopItemType.ExtraEnginners)
        {
            // The count is cast to int before being wrapped in Cash, so any fractional part is
            // dropped; the formatted value and suffix are then joined with a single space.
            Cash cash = new Cash((int)Singleton<IdleCoreManager>.Instance.UIReader.GetEngineersCountAfterReset());
            var valueWithSuffix = cash.ValueAsString();
            var text = string.Format("{0} {1}", valueWithSuffix.value, valueWithSuffix.suffix);
            paramsManager.SetParameterValue("ENG_AMOUNT", text, true);
        }
    }
}
