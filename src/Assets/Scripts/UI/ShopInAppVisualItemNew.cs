/*
 * One in-app purchase card in the shop. Init, reachable only through IShopItem, maps the card's
 * ShopItemType to an InAppProduct. It builds a dollar price from the in-app database, shows the
 * premium cash bonus from the shop price table, and then hands the type and price to the buy
 * button controller. RefreshTheme recolors texts and backgrounds from a UITheme.
 */
using System.Linq;
using UnityEngine;
using I2.Loc;
using TMPro;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class ShopInAppVisualItemNew : UIShopVisualItem, IShopItem
{
    [SerializeField]
    [Required]
    private TextMeshProUGUI nameText;
    [SerializeField]
    [Required]
    private TextMeshProUGUI bonusText;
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
    private UIShopInAppButtonController buttonController;
    [SerializeField]
    [Required]
    private Localize localizeName;
    [SerializeField]
    [Required]
    private Localize localizeTarget;
    [SerializeField]
    private ShopItemType shopItemType;

    void IShopItem.Init()
    {
        string price = string.Empty;
        // Only Wallet, Backapack and Treasure are handled; any other type passes an empty price
        // and leaves the bonus text as it was.
        if (shopItemType == ShopItemType.Wallet)
        {
            price = "$" + DBs.InAppDB.GetInAppInfo(InAppProduct.Wallet).GetPriceAsStringWith99();
            // First throws InvalidOperationException if the price table has no entry for the
            // product.
            bonusText.SetText(DBs.ShopPrices.ShopPricesInfo.First(v => v.InAppProduct == InAppProduct.Wallet).PremiumCashBonus.ToString());
        }
        else if (shopItemType == ShopItemType.Backapack)
        {
            price = "$" + DBs.InAppDB.GetInAppInfo(InAppProduct.Backpack).GetPriceAsStringWith99();
            bonusText.SetText(DBs.ShopPrices.ShopPricesInfo.First(v => v.InAppProduct == InAppProduct.Backpack).PremiumCashBonus.ToString());
        }
        else if (shopItemType == ShopItemType.Treasure)
        {
            price = "$" + DBs.InAppDB.GetInAppInfo(InAppProduct.TreasureChest).GetPriceAsStringWith99();
            bonusText.SetText(DBs.ShopPrices.ShopPricesInfo.First(v => v.InAppProduct == InAppProduct.TreasureChest).PremiumCashBonus.ToString());
        }
        buttonController.Init(shopItemType, price);
    }

    /// <summary>
    /// Returns the buy button controller's GameObject rather than a Button component.
    /// </summary>
    public GameObject GetBuyButton()
    {
        return buttonController.gameObject;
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
        bonusText.color = theme.ShopScreenBonusTextMainColor;
    }
}
