/*
 * Styles the top-panel settings button: InitialSetup gives the normal and pressed backgrounds the
 * shared secondary-button material and the icon the settings-button material, while RefreshTheme
 * recolors the outer background from the theme.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class UITopPanelSettingsButtonVisualManager : UIRefreshableItem
{
    [SerializeField, Required]
    Image bg;
    [SerializeField, Required]
    Image buttonNormalStateBg;
    [SerializeField, Required]
    Image buttonPressedStateBg;
    [SerializeField, Required]
    Image buttonIcon;

    public override void InitialSetup()
    {
        buttonNormalStateBg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.SecondaryButtons);
        buttonPressedStateBg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.SecondaryButtons);
        buttonIcon.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.PanelSettingsButton);
    }
    public override void RefreshTheme(UITheme theme)
    {
        bg.color = theme.TopPanelSettingsButtonBg;
    }
}
