/*
 * Themes a popup's frame, frame shadow, background and four corner pattern images. InitialSetup
 * gives the frame the shared Panel material. RefreshTheme sets colours and sprites from the theme,
 * optionally halves the shadow alpha, then toggles every image off and on.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class UIPopupRefreshableItem : UIRefreshableItem
{
    [SerializeField, Required] private Image frameImage;
    [SerializeField, Required] private Image frameShadowImage;
    [SerializeField, Required] private Image bgImage;
    [SerializeField, Required] private Image patternBottomLeft;
    [SerializeField, Required] private Image patternBottomRight;
    [SerializeField, Required] private Image patternTopLeft;
    [SerializeField, Required] private Image patternTopRight;

    /// <summary>
    /// When set, the shadow keeps the theme's RGB with alpha 128/255, about 0.5.
    /// </summary>
    [SerializeField] private bool shadowWithAlpha;

    public override void InitialSetup()
    {
        frameImage.material =
            MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.Panel);
    }

    public override void RefreshTheme(UITheme theme)
    {
        frameShadowImage.color = theme.PopupsUnderFrameShadowColor;

        if (shadowWithAlpha)
        {
            frameShadowImage.color = frameShadowImage.color.ChangeA(128f / 255f);
        }

        bgImage.color = theme.PopupsBgColor;
        SetPattern(patternBottomLeft, theme.PopupPatternBottomLeft);
        SetPattern(patternBottomRight, theme.PopupPatternBottomRight);
        SetPattern(patternTopLeft, theme.PopupPatternTopLeft);
        SetPattern(patternTopRight, theme.PopupPatternTopRight);

        // Each of the seven images is switched off and straight back on, so all end up enabled
        // whatever their previous state.
        frameImage.enabled = false;
        frameImage.enabled = true;
        frameShadowImage.enabled = false;
        frameShadowImage.enabled = true;
        bgImage.enabled = false;
        bgImage.enabled = true;
        patternBottomLeft.enabled = false;
        patternBottomLeft.enabled = true;
        patternBottomRight.enabled = false;
        patternBottomRight.enabled = true;
        patternTopLeft.enabled = false;
        patternTopLeft.enabled = true;
        patternTopRight.enabled = false;
        patternTopRight.enabled = true;
    }

    private void SetPattern(Image image, Sprite sprite)
    {
        // A white tint leaves the sprite's own colours as they are.
        if (sprite != null)
        {
            image.sprite = sprite;
            image.color = Color.white;
        }
        else
        {
            // With no sprite, the image keeps its old sprite but becomes fully transparent.
            image.color = Color.black.ChangeA(0);
        }
    }
}
