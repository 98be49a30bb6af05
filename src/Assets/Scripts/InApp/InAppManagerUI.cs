using Localization;
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class InAppManagerUI : MonoBehaviour
{
    public void RefreshVisual(InAppProduct product)
    {
        var worldID = CachedPlayerData.WorldID;
        var shopItemVisualInfo = DBs.ShopVisualInfoDB(worldID).infos.Find(x => x.Type == SaleType.IAP && x.IappProduct == product);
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
        HideInAppLoadingPopup();
    }

    public void ShowFailurePopup(PurchaseFailureReason failureReason)
    {
        HideInAppLoadingPopup();
    }

    private void HideInAppLoadingPopup()
    {
        if (PopupManager.Instance)
        {
            PopupManager.Instance.TryCloseLoadingPopUp();
        }
    }
}
