/*
 * Supplies UI3DButtonVisuals with orange-style choices: ButtonColors for the active and clicked
 * states, DisabledButtonColors when disabled, and text colours taken from the theme.
 */
using UnityEngine;

public class UIOrange3DButtonVisuals : UI3DButtonVisuals
{
    protected override GlobalMaterialType GetActiveButtonMaterialType()
    {
        return GlobalMaterialType.ButtonColors;
    }

    protected override GlobalMaterialType GetClickedButtonMaterialType()
    {
        return GlobalMaterialType.ButtonColors;
    }

    protected override GlobalMaterialType GetDisabledButtonMaterialType()
    {
        return GlobalMaterialType.DisabledButtonColors;
    }

    protected override TextWithShadowColorMethods GetTextWithShadowColorMethods()
    {
        // Each selector reads a colour from the theme it is given; the second and fourth return
        // the grey button colours.
        return new TextWithShadowColorMethods(x => x.ScreenPanelUpgradeButtonTextColor,
            x => x.GeneralGreyButtonTextColor, x => x.ScreenPanelUpgradeButtonTextShadowColor,
            x => x.GeneralGreyButtonTextShadowColor);
    }
}
