/*
 * Styles a screen header. InitialSetup gives the two backgrounds the shared panel and
 * text-background materials. RefreshTheme only recolors the title and its shadow from the given
 * theme, so switching themes leaves the materials unchanged.
 */
using UnityEngine;
using IdleCore;
using TMPro;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class UIEngineersScreenHeaderVisualManager : UIRefreshableItem
{
    #region Inspector
    [SerializeField, Required]
    private Image bg;
    [SerializeField, Required]
    private Image titleBg;
    [SerializeField, Required]
    private TextMeshProUGUI title;
    [SerializeField, Required]
    private TextMeshProUGUI titleShadow;
    #endregion

    #region UIRefreshable Methods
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
    #endregion
}
