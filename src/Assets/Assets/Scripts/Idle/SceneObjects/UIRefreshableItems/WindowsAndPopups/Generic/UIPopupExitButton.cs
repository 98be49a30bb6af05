/*
 * Close button for a popup, colored from the theme's story-note exit-button colors. Closing hides
 * the GameObject this component sits on. It then clears PopupManager's IsAnyPopUpActive flag so
 * other popups are no longer blocked by it.
 */
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIPopupExitButton : UIRefreshableItem
{
    #region Inspector serializable fields
    [SerializeField, Required] private Button3DClickAnimationController buttonAnimationController;
    [SerializeField, Required] private TextMeshProUGUI buttonText;
    [SerializeField, Required] private TextMeshProUGUI buttonTextShadow;
    [SerializeField, Required] private Image buttonNormalStateBG;
    [SerializeField, Required] private Image buttonPressedStateBG;
    [SerializeField, Required] private Image buttonBg;
    #endregion

    #region UIRefreshableItem fucntions
    public override void InitialSetup()
    {
        // The normal and pressed backgrounds both get the same material from GetGlobalMaterial.
        buttonNormalStateBG.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.HeaderMultiBuyButtonColors);
        buttonPressedStateBG.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.HeaderMultiBuyButtonColors);
    }
    public override void RefreshTheme(UITheme theme)
    {
        buttonText.color = theme.StoryNotePopupExitButtonTextColor;
        buttonTextShadow.color = theme.StoryNotePopupExitButtonTextShadowColor;
        buttonBg.color = theme.StoryNotePopupExitButtonBg;
    }
    #endregion

    #region Public functions
    public void OnCloseButton()
    {
        DisableObject();
    }
    #endregion
    #region PRIVATE METHODS
    /// <summary>
    /// This hides only this component's own GameObject, so the button must sit on the popup root
    /// for the popup to disappear. The flag is cleared unconditionally, even if another popup is
    /// still showing.
    /// </summary>
    private void DisableObject()
    {
        gameObject.SetActive(false);
        PopupManager.Instance.IsAnyPopUpActive = false;
    }
    #endregion
}
