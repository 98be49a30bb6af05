/*
 * Fills in a purchase-confirmation popup for a premium shop product. When the claim button is
 * clicked, it asks the core manager's UI writer to buy that product and then hides itself. Refresh
 * must run first, because it stores the product that the click handler passes on.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PremiumProductBoughtPopUpItem : MonoBehaviour
{
    [SerializeField] Image popUpImage;
    public Image PopUpImage { get => popUpImage; set => popUpImage = value; }

    [SerializeField] Image popUpIcon;
    public Sprite PopUpIcon
    {
        get => popUpIcon.sprite;
        set => popUpIcon.sprite = value;
    }

    [SerializeField] Image resultButtonMainBG;
    [SerializeField] Image resultButtonPressedBG;
    [SerializeField] TextMeshProUGUI resultButtonText;
    [SerializeField] TextMeshProUGUI titleText;
    [SerializeField] TextMeshProUGUI messageText;
    [SerializeField] Button ignoreButton;
    PremiumShopProduct product;

    public void Refresh(UIVisualInfo info, PremiumShopProduct product)
    {
        this.product = product;
        RefreshVisual(info);
    }

    /// <summary>
    /// Buys whichever product the last Refresh stored, then hides the popup. Before any Refresh,
    /// that product is null.
    /// </summary>
    public void OnClaimButtonClicked()
    {
        Singleton<IdleCoreManager>.Instance.UIWriter.TryBuyPremiumProduct(product);
        DisableObject();
    }

    private void RefreshVisual(UIVisualInfo info)
    {
        resultButtonMainBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        resultButtonMainBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        resultButtonPressedBG.color = info.UpgradeButtonPressedBG;

        // The product enters the message through its string conversion, and the color tag is
        // TextMeshPro rich text.
        messageText.text = $"You have bought\n{product}\n\n<color=white>THANK YOU!</color>";

        resultButtonText.color = info.TextsColor;
    }

    private void DisableObject()
    {
        this.gameObject.SetActive(false);
        // Hiding also clears the popup manager's IsAnyPopUpActive flag.
        PopupManager.Instance.IsAnyPopUpActive = false;
    }
}
