/*
 * Themes the shop screen header. InitialSetup gives the background and the title background global
 * materials from MaterialsFactory. RefreshTheme recolours the title and its shadow from the passed
 * UITheme.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sirenix.OdinInspector;

public class UIShopScreenHeaderVisualManager : UIRefreshableItem
{
    #region VARIABLES

    [SerializeField, Required] private Image bg;
    [SerializeField, Required] private Image titleBg;

    [SerializeField, Required] 
    private TextMeshProUGUI title;
    
    [SerializeField, Required] 
    private TextMeshProUGUI titleShadow;

    #endregion

    #region BASE

    public override void InitialSetup()
    {
        //configure materials
        bg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.Panel);
        titleBg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.TextBackground);
    }

    /// <summary>
    /// Only text colours change here; the images keep the materials set in InitialSetup.
    /// </summary>
    public override void RefreshTheme(UITheme theme)
    {
        //Title
        title.color = theme.ScreenHeaderTitleTextColor;
        titleShadow.color = theme.ScreenHeaderTitleShadowColor;
    }

    #endregion

    #region PRIVATE

    #endregion
}
