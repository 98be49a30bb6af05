/*
 * Bridges purchase backends to on-screen feedback. It shows and hides the PopupManager loading
 * popup and opens the result popup in success or failure mode. Every PopupManager call is guarded
 * by a null check on PopupManager.Instance.
 */
using Localization;
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class InAppManagerUI : MonoBehaviour
{
    [SerializeField] InAppResultPopupUI resultPopup;

    public void RefreshVisual(InAppProduct product)
    {
        var worldID = CachedPlayerData.WorldID;
        // Looks up the current world's shop visual entry of IAP type for this product.
        var shopItemVisualInfo = DBs.ShopVisualInfoDB(worldID).infos.Find(x => x.Type == ShopElementType.IAP && x.IappProduct == product);
    }

    public void ShowInAppLoadingPopup()
    {
        if (PopupManager.Instance)
        {
            PopupManager.Instance.TryDisplayLoadingPopUp();
        }
    }

    public void ShowSuccessPopup(InAppProduct product)
    {
        // The steps run in a fixed order: the loading popup is closed first, then the result popup
        // is activated, and only after that is its text filled in.
        HideInAppLoadingPopup();
        ShowResultPopup();
        // The name comes from InAppDB, so a product without an entry throws here.
        resultPopup.ShowSuccessPopup(DBs.InAppDB.GetInAppInfo(product).Name);
    }

    public void ShowFailurePopup(PurchaseFailureReason failureReason)
    {
        HideInAppLoadingPopup();
        ShowResultPopup();
        resultPopup.ShowFailurePopup(failureReason);
    }

    private void ShowResultPopup()
    {
        resultPopup.gameObject.SetActive(true);
        // The popup flag and open event are only touched when a PopupManager exists. The result
        // popup itself is activated regardless.
        if (PopupManager.Instance)
        {
            PopupManager.Instance.IsAnyPopUpActive = true;
            PopupManager.OnPopupOpened.Invoke();
        }
    }

    private void HideInAppLoadingPopup()
    {
        if (PopupManager.Instance)
        {
            PopupManager.Instance.TryCloseLoadingPopUp();
        }
    }
}
