/*
 * Styles the upgrades screen header. InitialSetup assigns the global panel material to the
 * background and the text-background material to the title strip. RefreshTheme recolors the title
 * and its shadow from the theme it is given, so it must run again whenever the theme changes.
 */
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIUpgradesScreenHeaderVisualManager : UIRefreshableItem
{
    [Required]
    [SerializeField]
    private Image bg;
    [Required]
    [SerializeField]
    private Image titleBg;

    [Required]
    [SerializeField]
    private TextMeshProUGUI title;
    [Required]
    [SerializeField]
    private TextMeshProUGUI titleShadow;

    public override void InitialSetup()
    {
        bg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.Panel);
        titleBg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.TextBackground);
    }

    public override void RefreshTheme(UITheme theme)
    {
        title.color = theme.ScreenHeaderTitleTextColor;
        titleShadow.color = theme.ScreenHeaderTitleShadowColor;
    }
}
