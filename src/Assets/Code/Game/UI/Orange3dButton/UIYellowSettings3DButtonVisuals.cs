/*
 * Supplies the yellow settings button look to the 3D button visuals base class. The active,
 * clicked and disabled states all return the same global material. Text colors come from four
 * theme callbacks.
 */
using UnityEngine;

public class UIYellowSettings3DButtonVisuals : UI3DButtonVisuals
{
    protected override GlobalMaterialType GetActiveButtonMaterialType()
    {
        return GlobalMaterialType.YellowSettingsButton;
    }

    protected override GlobalMaterialType GetClickedButtonMaterialType()
    {
        return GlobalMaterialType.YellowSettingsButton;
    }

    protected override GlobalMaterialType GetDisabledButtonMaterialType()
    {
        return GlobalMaterialType.YellowSettingsButton;
    }

    protected override TextWithShadowColorMethods GetTextWithShadowColorMethods()
    {
        // Each callback ignores the theme passed in. The first two return white, and the last two
        // read the b member of the theme DB's SettingsYellowButtonColors.
        return new TextWithShadowColorMethods(
            (UITheme x) => { return Color.white; },
            (UITheme x) => { return Color.white; },
            (UITheme x) => { return DBs.UIThemeDB.Generals.SettingsYellowButtonColors.b; },
            (UITheme x) => { return DBs.UIThemeDB.Generals.SettingsYellowButtonColors.b; });
    }
}
