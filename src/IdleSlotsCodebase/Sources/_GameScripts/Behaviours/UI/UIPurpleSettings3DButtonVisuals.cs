/*
 * Uses PurpleSettingsButton for the active, clicked and disabled states, so a disabled button
 * keeps the active look. Text is white in both states.
 */
using UnityEngine;

public class UIPurpleSettings3DButtonVisuals : UI3DButtonVisuals
{
    protected override GlobalMaterialType GetActiveButtonMaterialType()
    {
        return GlobalMaterialType.PurpleSettingsButton;
    }

    protected override GlobalMaterialType GetClickedButtonMaterialType()
    {
        return GlobalMaterialType.PurpleSettingsButton;
    }

    protected override GlobalMaterialType GetDisabledButtonMaterialType()
    {
        return GlobalMaterialType.PurpleSettingsButton;
    }

    protected override TextWithShadowColorMethods GetTextWithShadowColorMethods()
    {
        return new TextWithShadowColorMethods(
            x => Color.white,
            x => Color.white,
            x => DBs.UIThemeDB.Generals.SettingsButtonsTextShadowColor,
            x => DBs.UIThemeDB.Generals.SettingsButtonsTextShadowColor);
    }
}
