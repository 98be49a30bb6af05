/*
 * Drives a shop or in-app popup. It fills the title and descriptions with localization terms
 * passed to Init, and colors the texts from the theme. Both background images use one material
 * from GetGlobalMaterial. Closing is handed to PopupManager rather than deactivating the object
 * here.
 */
using I2.Loc;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIShopAndInAppPopupVisualController : UIRefreshableItem
{
    #region Inspector serializable fields
    [SerializeField, Required] Image titleBg;
    [SerializeField, Required] Image mainAreaBg;
    [SerializeField, Required] Localize titleText;
    [SerializeField, Required] Localize titleShadowText;
    [SerializeField, Required] Localize firstDescriptionText;
    [SerializeField, Required] Localize secondDescriptionText;
    #endregion

    #region UIRefreshableItem fucntions
    public override void InitialSetup()
    {
        titleBg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.ShopAndInappPopupBg);
        mainAreaBg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.ShopAndInappPopupBg);
    }
    public override void RefreshTheme(UITheme theme)
    {
        // The TextMeshProUGUI must be on the same GameObject as the Localize component. If it is
        // not, GetComponent returns null and the color assignment throws. The shadow text and the
        // second description are not recolored.
        titleText.GetComponent<TMPro.TextMeshProUGUI>().color = theme.PopupsTitleTextColor;
        firstDescriptionText.GetComponent<TMPro.TextMeshProUGUI>().color = theme.ShopPopupDescriptionTextsColor;
    }
    #endregion


    #region Public functions
    public void Init(string titleTerm, string firstDescTerm, string secondTerm)
    {
        titleText.SetTerm(titleTerm);
        // The shadow gets the same term so it always matches the title.
        titleShadowText.SetTerm(titleTerm);
        firstDescriptionText.SetTerm(firstDescTerm);

        // A null or empty secondTerm hides the second description entirely instead of showing an
        // empty line.
        if (!string.IsNullOrEmpty(secondTerm))
        {
            secondDescriptionText.gameObject.SetActive(true);
            secondDescriptionText.SetTerm(secondTerm);
        }
        else
        {
            secondDescriptionText.gameObject.SetActive(false);
        }
    }

    public void OnCloseButton()
    {
        PopupManager.Instance.TryCloseShopAndInappPopUp();
    }
    #endregion
}
