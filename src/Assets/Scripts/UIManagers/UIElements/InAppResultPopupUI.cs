/*
 * The result popup for a purchase. A success shows the product name with a thank-you line. A
 * failure maps each PurchaseFailureReason to a message, except UserCancelled, which closes the
 * popup instead. The success and failure object lists are switched on and off so that only the
 * matching visuals show. Closing deactivates the popup and clears PopupManager's active-popup
 * flag.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class InAppResultPopupUI : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI infoText;
    [SerializeField] Image icon;

    [SerializeField] List<GameObject> successObjects;
    [SerializeField] List<GameObject> failureObjects;

    /// <summary>
    /// Exposes the icon image so callers can swap it at runtime.
    /// </summary>
    public Image Icon
    {
        get { return icon; }
        set { icon = value; }
    }

    public void ShowSuccessPopup(string productName)
    {
        successObjects.SetActive(true);
        failureObjects.SetActive(false);

        // Example: with a product named "Gold Pack", the text reads "You have bought", then "Gold
        // Pack", then a blank line, then "THANK YOU!". The tag colors that last line white in
        // TextMeshPro.
        infoText.text = string.Format("You have bought\n{0}\n\n<color=white>THANK YOU!</color>", productName);
    }

    public void ShowFailurePopup(PurchaseFailureReason failureReason)
    {
        successObjects.SetActive(false);
        failureObjects.SetActive(true);

        switch (failureReason)
        {
            case PurchaseFailureReason.PurchasingUnavailable:
                {
                    infoText.text = string.Format("Please check your Internet connection and try again.");
                    break;
                }
            case PurchaseFailureReason.ExistingPurchasePending:
                {
                    infoText.text = string.Format("Another purchase is processing.");
                    break;
                }
            case PurchaseFailureReason.ProductUnavailable:
                {
                    infoText.text = string.Format("This product is unavailable right now.");
                    break;
                }
            // SignatureInvalid, PaymentDeclined, Unknown and any unlisted reason all share the
            // same generic apology.
            case PurchaseFailureReason.SignatureInvalid:
                {
                    infoText.text = string.Format("Something went wrong. Sorry.");
                    break;
                }
            case PurchaseFailureReason.UserCancelled:
                {
                    // InAppManagerUI has just activated the popup, so a cancellation opens it and
                    // hides it again in the same call, without changing the text.
                    ClosePopup();
                    break;
                }
            case PurchaseFailureReason.PaymentDeclined:
                {
                    infoText.text = string.Format("Something went wrong. Sorry.");
                    break;
                }
            case PurchaseFailureReason.DuplicateTransaction:
                {
                    infoText.text = string.Format("You have already purchased this.");
                    break;
                }
            case PurchaseFailureReason.Unknown:
                {
                    infoText.text = string.Format("Something went wrong. Sorry.");
                    break;
                }
            default:
                {
                    infoText.text = string.Format("Something went wrong. Sorry.");
                    break;
                }
        }
    }

    public void OnCloseButtonClicked()
    {
        ClosePopup();
    }

    private void ClosePopup()
    {
        gameObject.SetActive(false);

        // This line uses PopupManager.Instance with no null check, so a PopupManager must exist
        // whenever the popup closes.
        PopupManager.Instance.IsAnyPopUpActive = false;
    }
}
