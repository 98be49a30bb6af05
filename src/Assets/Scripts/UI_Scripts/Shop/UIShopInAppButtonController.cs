/*
 * Drives one in-app purchase button in the shop. Init stores the item type, shows the store price
 * string and hands two callbacks to the shared 3D button visuals. A click maps the item type to an
 * InAppProduct and asks InAppManager to buy it.
 */
using UnityEngine;
using UnityEngine.UI;
using Stores;
using TMPro;
using Sirenix.OdinInspector;

public class UIShopInAppButtonController : MonoBehaviour
{
    #region VARIABLES

    [SerializeField, Required] private TextMeshProUGUI upgradeCostText;
    [SerializeField, Required] private UIOrange3DButtonVisuals uI3DButtonVisuals;
    
    Material activeButtonMaterial;
    Material inactiveButtonMaterial;
    private ShopItemType shopItemType;

    #endregion

    #region BASE

    public void Init(ShopItemType shopItemType, string iapPrice)
    {
        this.shopItemType = shopItemType;

        upgradeCostText.text = iapPrice;

        // The visuals query ShouldBeButtonActive and call RefreshStuffWhenButtonStateChanged to
        // recolour the price, so Init must run before either is used.
        uI3DButtonVisuals.Init(ShouldBeButtonActive, RefreshStuffWhenButtonStateChanged);
    }

    #endregion

    #region CALLBACK

    /// <summary>
    /// Item types other than Backapack, Wallet and Treasure match no branch, and the click then
    /// does nothing.
    /// </summary>
    public void OnBuyButtonClicked()
    {
        if (shopItemType == ShopItemType.Backapack)
        {
            InAppManager.Instance.BuyProduct(InAppProduct.Backpack);
        }

        else if (shopItemType == ShopItemType.Wallet)
        {
            InAppManager.Instance.BuyProduct(InAppProduct.Wallet);
        }

        else if (shopItemType == ShopItemType.Treasure)
        {
            InAppManager.Instance.BuyProduct(InAppProduct.TreasureChest);
        }
    }

    #endregion

    #region PRIVATE

    #region BUTTON VISUALS

    /// <summary>
    /// Returns true in every state, so the visuals always get the active answer from this button.
    /// </summary>
    private bool ShouldBeButtonActive()
    {
        return true;
    }

    public void RefreshStuffWhenButtonStateChanged(bool active, UITheme theme)
    {
        upgradeCostText.color = active ? theme.ScreenPanelUpgradeButtonCostTextColor : theme.GeneralGreyButtonTextColor;
    }

    #endregion

    #endregion
}
