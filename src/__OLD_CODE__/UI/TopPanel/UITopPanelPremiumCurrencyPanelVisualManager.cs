/*
 * Shows the premium currency balance and styles the add button. The label is rewritten every frame
 * in Update and also from the in-app manager's product-bought callback. That callback is
 * registered in Awake and removed in OnDestroy, so the manager stops calling into a destroyed
 * object. InitialSetup assigns shared materials to the backgrounds and icon, and RefreshTheme sets
 * the label color.
 */
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UITopPanelPremiumCurrencyPanelVisualManager : UIRefreshableItem
{
    [SerializeField, Required]
    Image bg;
    [SerializeField, Required]
    TextMeshProUGUI premiumCurrencyAmountText;
    [SerializeField, Required]
    Image addButtonNormalStateBg;
    [SerializeField, Required]
    Image addButtonPressedStateBg;
    [SerializeField, Required]
    Image addButtonIcon;

    private void Awake()
    {
        InAppManager.Instance.RegisterToOnProductBought(RefreshText);
    }

    private void OnDestroy()
    {
        InAppManager.Instance.UnregisterFromOnProductBought(RefreshText);
    }

    void Update()
    {
        RefreshText();
    }

    public override void InitialSetup()
    {
        bg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.TextBackground);
        addButtonNormalStateBg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.SecondaryButtons);
        addButtonPressedStateBg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.SecondaryButtons);
        addButtonIcon.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.PanelSettingsButton);
    }
    public override void RefreshTheme(UITheme theme)
    {
        premiumCurrencyAmountText.color = theme.TopPanelPremiumCurrencyTextColor;
    }

    /// <summary>
    /// Adapter matching the purchase callback's signature; it ignores the product and restore flag
    /// and just rereads the balance.
    /// </summary>
    private void RefreshText(InAppProduct product, bool isRestoring)
    {
        RefreshText();
    }
    private void RefreshText()
    {
        // The balance is shown with plain ToString, without the value-and-suffix layout used for
        // cash.
        premiumCurrencyAmountText.text = PremiumCurrencyAccess.Instance.CurrencyAmmount.ToString();
    }
}
