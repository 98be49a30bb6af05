/*
 * Diamond form of the coin item: the inherited colored flag picks the active or inactive diamond
 * material, and a separate triangle image is tinted white or given the theme's inactive triangle
 * color.
 */
using UnityEngine;
using IdleCore;
using TMPro;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class UIDiamondRefreshableItem : UICoinRefreshableItem
{
    [SerializeField]
    private Image triangleGraphics;

    public override void InitialSetup()
    {
    }

    public override void RefreshTheme(UITheme theme)
    {
        // With no triangle image assigned, the whole refresh is skipped, including the material
        // swap.
        if (triangleGraphics == null)
        {
            return;
        }
        var img = GetComponent<Image>();
        if (colored)
        {
            img.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.DiamondActive);
            triangleGraphics.color = Color.white;
        }
        else
        {
            img.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.DiamondInactive);
            triangleGraphics.color = theme.DiamondInactiveTriangleColor;
        }
    }
}
