/*
 * Styles a bottom-panel menu button by giving its background and icon images shared global
 * materials from MaterialsFactory and tinting the pressed background from the theme. InitialSetup
 * applies the unlocked materials. RefreshIconBg later chooses the icon material from the active
 * state, then switches sprite and materials between locked and unlocked and shows the optional
 * shine only when unlocked.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class UIMenuButtonVisualItem : UIRefreshableItem
{
    [SerializeField, Required] private Image buttonNormalBG;
    [SerializeField, Required] private Image buttonPressedBg;
    [SerializeField, Required] private Image buttonPressedBGtop;
    [SerializeField, Required] private Image buttonPressedBGbottom;
    [SerializeField, Required] private Image buttonIconBG;
    [SerializeField, Required] private ButtonWithPressedState button;
    /// <summary>
    /// Optional, so RefreshIconBg null-checks it.
    /// </summary>
    [SerializeField] private UIShiningEffect shiningButton;

    [SerializeField, Required] private Sprite enabledNormalSprite;
    [SerializeField, Required] private Sprite disabledNormalSprite;

    public override void InitialSetup()
    {
        buttonNormalBG.material =
            MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.PanelBottom);
        buttonPressedBGtop.material =
            MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.PanelBottomButtonTop);
        buttonPressedBGbottom.material =
            MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.PanelBottomButtonColors);
        buttonIconBG.material =
            MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.IconColors);
    }

    public override void RefreshTheme(UITheme theme)
    {
        buttonPressedBg.color = theme.BottomPanelButtonPressedBg;
    }

    public void RefreshIconBg(bool isNormalActive, bool isLocked)
    {
        // The icon material is set here first; the locked branch below replaces it with
        // IconDisabledColors, so a locked button ignores isNormalActive.
        if (isNormalActive)
        {
            buttonIconBG.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.IconColors);
        }
        else
        {
            buttonIconBG.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.IconClickedColors);
        }

        if (isLocked)
        {
            // The icon background is hidden while locked.
            buttonIconBG.enabled = false;
            buttonNormalBG.sprite = disabledNormalSprite;
            buttonNormalBG.material =
                MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.PanelBottomDisabled);
            buttonIconBG.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.IconDisabledColors);
            buttonPressedBGtop.material =
                MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.DisabledButtonColors);
            buttonPressedBGbottom.material =
                MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.DisabledButtonColors);
        }
        else
        {
            buttonIconBG.enabled = true;
            buttonNormalBG.sprite = enabledNormalSprite;
            // These are the same materials InitialSetup assigns, so unlocking after a lock returns
            // the button to its initial look while keeping the icon material chosen above.
            buttonNormalBG.material =
                MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.PanelBottom);
            buttonPressedBGtop.material =
                MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.PanelBottomButtonTop);
            buttonPressedBGbottom.material =
                MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.PanelBottomButtonColors);
        }

        // The shine is visible only on unlocked buttons.
        if (shiningButton != null) shiningButton.SetVisible(!isLocked);
    }

    /// <summary>
    /// Empty; calling it changes nothing.
    /// </summary>
    public void RefreshMaterials(bool isLocked, bool isPressed)
    {
    }
}
