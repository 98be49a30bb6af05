/*
 * Stores UI color settings as an asset: a shared Generals block and a list of themes, both read
 * through getters. The block holds color sets for coins, the settings buttons and a purple button,
 * plus one text shadow color.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIThemeDB : ScriptableObject
{
    [SerializeField]  Generals generals;
 
    [SerializeField] List<UITheme> themes;
    public Generals Generals { get => generals; }
    public List<UITheme> Themes { get => themes; }
}

[System.Serializable]
public class Generals
{
    [SerializeField] UITheme3ColorsObject coinActiveColors;
    [SerializeField] UITheme3ColorsObject settingsBlueButtonColors;
    [SerializeField] UITheme3ColorsObject settingsYellowButtonColors;
    [SerializeField] UITheme3ColorsObject settingsPurpleButtonColors;
    [SerializeField] UITheme3ColorsObject buttonPurpleColors;
    /// <summary>
    /// Magenta is only the starting value for a new instance. When Unity loads the object, a value
    /// saved in the asset replaces it.
    /// </summary>
    [SerializeField] Color settingsButtonsTextShadowColor = Color.magenta;

    public UITheme3ColorsObject CoinActiveColors { get => coinActiveColors; }
    public UITheme3ColorsObject SettingsBlueButtonColors { get => settingsBlueButtonColors; }
    public UITheme3ColorsObject SettingsYellowButtonColors { get => settingsYellowButtonColors; }
    public UITheme3ColorsObject SettingsPurpleButtonColors { get => settingsPurpleButtonColors; }
    public Color SettingsButtonsTextShadowColor { get => settingsButtonsTextShadowColor; }
    public UITheme3ColorsObject ButtonPurpleColors { get => buttonPurpleColors; }
}
