/*
 * Same as the orange button visuals but with ButtonPurpleColors for active and clicked and a
 * purple active text shadow. The disabled material and grey disabled colours match the orange
 * variant.
 */
using UnityEngine;

public class UIPurple3DButtonVisuals : UI3DButtonVisuals
{
    protected override GlobalMaterialType GetActiveButtonMaterialType()
    {
        return GlobalMaterialType.ButtonPurpleColors;
    }

    protected override GlobalMaterialType GetClickedButtonMaterialType()
    {
        return GlobalMaterialType.ButtonPurpleColors;
    }

    protected override GlobalMaterialType GetDisabledButtonMaterialType()
    {
        return GlobalMaterialType.DisabledButtonColors;
    }

    protected override TextWithShadowColorMethods GetTextWithShadowColorMethods()
    {
        return new TextWithShadowColorMethods(
            x => x.ScreenPanelUpgradeButtonTextColor,
            x => x.GeneralGreyButtonTextColor,
            x => x.GeneralPurpleButtonTextShadowColor,
            x => x.GeneralGreyButtonTextShadowColor);
    }
}
