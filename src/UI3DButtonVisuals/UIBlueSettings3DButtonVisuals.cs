/// <summary>
/// Blue settings variant: all three material slots return BlueSettingsButton, so the background
/// material does not change with state; of the four colour functions the first two return white and
/// the last two the settings text shadow colour, each ignoring its argument.
/// </summary>
public class UIBlueSettings3DButtonVisuals : UI3DButtonVisuals
{
    protected override GlobalMaterialType GetActiveButtonMaterialType()
    {
        return GlobalMaterialType.BlueSettingsButton;
    }

    protected override GlobalMaterialType GetClickedButtonMaterialType()
    {
        return GlobalMaterialType.BlueSettingsButton;
    }

    protected override GlobalMaterialType GetDisabledButtonMaterialType()
    {
        return GlobalMaterialType.BlueSettingsButton;
    }

    protected override TextWithShadowColorMethods GetTextWithShadowColorMethods()
    {
        return new TextWithShadowColorMethods(x => UnityEngine.Color.white,
                                              y => UnityEngine.Color.white,
                                              x => DBs.UIThemeDB.Generals.SettingsButtonsTextShadowColor,
                                              y => DBs.UIThemeDB.Generals.SettingsButtonsTextShadowColor);
    }
}
