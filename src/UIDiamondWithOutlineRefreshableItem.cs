/*
 * Diamond item with two outline images: the inherited colored flag picks the active or inactive
 * diamond material and tints the triangle image. Active diamonds show both outlines; inactive ones
 * hide them and use the theme's inactive triangle color.
 */
using UnityEngine;
using IdleCore;
using TMPro;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class UIDiamondWithOutlineRefreshableItem : UICoinRefreshableItem
{
    [SerializeField]
    private Image triangleGraphics;
    [SerializeField]
    private Image purpleOutline;
    [SerializeField]
    private Image whiteOutline;

    public override void InitialSetup()
    {
    }

    public override void RefreshTheme(UITheme theme)
    {
        // A missing triangle image skips everything, so the material and outlines keep their last
        // state.
        if (triangleGraphics == null)
        {
            return;
        }
        var img = GetComponent<Image>();
        if (colored)
        {
            img.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.DiamondActive);
            triangleGraphics.color = Color.white;
            // The outlines are not null-checked, unlike the triangle, so both must be assigned.
            purpleOutline.gameObject.SetActive(true);
            whiteOutline.gameObject.SetActive(true);
        }
        else
        {
            img.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.DiamondInactive);
            triangleGraphics.color = theme.DiamondInactiveTriangleColor;
            purpleOutline.gameObject.SetActive(false);
            whiteOutline.gameObject.SetActive(false);
        }
    }
}
