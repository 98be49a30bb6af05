/*
 * Serializable bundle of look settings for one worldID: a name, sprites, two color lists and many
 * single colors, edited in the inspector and exposed only through get-only properties. UIVisuals
 * keeps a list of these. This class does no lookup by worldID itself, and it does not relate one
 * field to another.
 */
using UnityEngine;

/// <summary>
/// System.Serializable lets Unity store instances inline inside the UIVisuals list instead of as
/// separate assets.
/// </summary>
[System.Serializable]
public class UIVisualInfo
{
  	#region Serialized Fields
  	/// <summary>
  	/// A Header only labels the field under it, so everything up to the Other header, including the
  	/// sprites and level-bar lists, appears under IDs in the inspector.
  	/// </summary>
  	[Header("IDs")]
  	[SerializeField] private int worldID;
    /// <summary>
    /// worldName is a plain string with no tie to worldID; nothing here checks that the two agree
    /// or that IDs are unique across entries.
    /// </summary>
    [SerializeField] private string worldName;
    [SerializeField] private Sprite settingsCashImage;
    /// <summary>
    /// levelsBarBG and levelsBarFill are separate lists, so nothing keeps their lengths equal.
    /// </summary>
    [SerializeField] private System.Collections.Generic.List<Color> levelsBarBG;
    [SerializeField] private System.Collections.Generic.List<Color> levelsBarFill;
    [SerializeField] private Sprite popUpWorldResetIcon;
    [SerializeField] private Sprite popUpSpeedUpIcon;
    [SerializeField] private Sprite popUpFortuneWheelIcon;
    [SerializeField] private Sprite popUpComebackIcon;
    [SerializeField] private Sprite popUpRateUsIcon;
    
    [Header("Other")]
    [SerializeField] private Sprite worldBG;
    [SerializeField] private Sprite nextEraImage;
    [SerializeField] private Sprite engineersResetIcon;
  	
  	/// <summary>
  	/// Every color field from here on defaults to red until the inspector stores a value, so an
  	/// unset one reads as red.
  	/// </summary>
  	[Header("HUD")]
  	[SerializeField] private Color cashInfoBarBG = Color.red;
    [SerializeField] private Color screenPanelBG = Color.red;
    [SerializeField] private Color settingsExitButtonNormalMainBG = Color.red;
    [SerializeField] private Color settingsExitButtonNormalSecondBG = Color.red;
    [SerializeField] private Color settingsExitButtonPressedBG = Color.red;
    [SerializeField] private Color speedUpButtonNormalBG = Color.red;
    [SerializeField] private Color speedUpButtonSecondBG = Color.red;
    [SerializeField] private Color speedUpButtonPressedBG = Color.red;
    [SerializeField] private Color speedUpButtonClockHand = Color.red;
    [SerializeField] private Color speedUpButtonTimeleftBG = Color.red;
    [SerializeField] private Color speedUpButtonTrailBG = Color.red;
    [SerializeField] private Color topMenuBarBG = Color.red;
    [SerializeField] private Color topMenuSmallBarBG = Color.red;
    [SerializeField] private Color settingsButtonIconColor = Color.red;
    [SerializeField] private Color settingsButtonIconColorDisabled = Color.red;

    [Header("Screen UI")]
    [SerializeField] private Color visualItemBG = Color.red;
    [SerializeField] private Color visualItemIconBG = Color.red;
    [SerializeField] private Color incomeBarBG = Color.red;
    [SerializeField] private Color incomeBarFill = Color.red;
    /// <summary>
    /// The normal, second and pressed colors are independent fields; nothing derives the pressed
    /// color from the normal one.
    /// </summary>
    [SerializeField] private Color upgradeButtonNormalMainBG = Color.red;
    [SerializeField] private Color upgradeButtonNormalSecondBG = Color.red;
    [SerializeField] private Color upgradeButtonPressedBG = Color.red;
    [SerializeField] private Color upgradeButtonDisabledBG = Color.red;
    [SerializeField] private Color iconImageHidden = Color.red;
    [SerializeField] private Color incomeAnimation = Color.red;
    [SerializeField] private Color textsColor = Color.red;
    [SerializeField] private Color storyNoteButtonBG = Color.red;

    /// <summary>
    /// The popupComebackFadeColor field below is exposed as PopupFadeColor, not under its own name.
    /// </summary>
    [Header("Popup")]
    [SerializeField] private Color popupComebackFadeColor = Color.red;
    [SerializeField] private Color popupGameStoryIconBG = Color.red;

    [Header("Menu")]
    [SerializeField] private Color menuBarMainBG = Color.red;
    [SerializeField] private Color menuBarSecondBG = Color.red;
    [SerializeField] private Color menuButtonIconBG = Color.red;
    [SerializeField] private Color menuButtonNormalMainBG = Color.red;
    [SerializeField] private Color menuButtonNormalSecondBG = Color.red;
    [SerializeField] private Color menuButtonPressedBG = Color.red;
    [SerializeField] private Color menuButtonDisabled = Color.red;

    /// <summary>
    /// The X2, X3 and X4 entries each pair a background color with a text background color.
    /// </summary>
    [Header("Fortune Wheel")]
    [SerializeField] private Color fortuneWheelX2BG = Color.red;
    [SerializeField] private Color fortuneWheelX3BG = Color.red;
    [SerializeField] private Color fortuneWheelX4BG = Color.red;

    [SerializeField] private Color fortuneWheelX2TextBG = Color.red;
    [SerializeField] private Color fortuneWheelX3TextBG = Color.red;
    [SerializeField] private Color fortuneWheelX4TextBG = Color.red;

    /// <summary>
    /// The arrow color sits under the Fortune Wheel header but outside the three multiplier pairs.
    /// </summary>
    [SerializeField] private Color fortuneWheelArrow = Color.red;
    #endregion
  	
  	#region Properties

    /// <summary>
    /// Each property is get-only and returns its field unchanged, so the values change only through
    /// serialization or by mutating a returned list.
    /// </summary>
    public int WorldID => worldID;
    public string WorldName => worldName;
    
        /// <summary>
        /// The property order differs from the field order, for example SettingsCashImage sits
        /// among the HUD colors, so find a member by name rather than by position.
        /// </summary>
        public Color CashInfoBarBG => cashInfoBarBG;
    public Color ScreenPanelBG => screenPanelBG;
    public Color SettingsExitButtonNormalMainBG => settingsExitButtonNormalMainBG;
    public Color SettingsExitButtonNormalSecondBG => settingsExitButtonNormalSecondBG;
    public Color SettingsExitButtonPressedBG => settingsExitButtonPressedBG;
    public Color SpeedUpButtonNormalBG => speedUpButtonNormalBG;
    public Color SpeedUpButtonSecondBG => speedUpButtonSecondBG;
    public Color SpeedUpButtonPressedBG => speedUpButtonPressedBG;
    public Color SpeedUpButtonClockHand => speedUpButtonClockHand;
    public Color SpeedUpButtonTimeleftBG => speedUpButtonTimeleftBG;
    public Color SpeedUpButtonTrailBG => speedUpButtonTrailBG;
    public Color TopMenuBarBG => topMenuBarBG;
    public Color TopMenuSmallBarBG => topMenuSmallBarBG;
    public Sprite SettingsCashImage => settingsCashImage;
    /// <summary>
    /// Enabled and disabled icon colors are separate fields; this class does no switching by state.
    /// </summary>
    public Color SettingsButtonIconColor => settingsButtonIconColor;
    public Color SettingsButtonIconColorDisabled => settingsButtonIconColorDisabled;

    public Color VisualItemBG => visualItemBG;
    public Color VisualItemIconBG => visualItemIconBG;
    public Color IncomeBarBG => incomeBarBG;
    public Color IncomeBarFill => incomeBarFill;
    public Color UpgradeButtonNormalMainBG => upgradeButtonNormalMainBG;
    public Color UpgradeButtonNormalSecondBG => upgradeButtonNormalSecondBG;
    public Color UpgradeButtonPressedBG => upgradeButtonPressedBG;
    public Color UpgradeButtonDisabledBG => upgradeButtonDisabledBG;
    public Color IconImageHidden => iconImageHidden;
    public Color IncomeAnimation => incomeAnimation;
    public Color TextsColor => textsColor;
    public Color StoryNoteButtonBG => storyNoteButtonBG;
    
    /// <summary>
    /// These return the serialized List instances themselves, not copies, so a caller that edits an
    /// entry changes it for every other reader.
    /// </summary>
    public System.Collections.Generic.List<Color> LevelsBarBG => levelsBarBG;
    public System.Collections.Generic.List<Color> LevelsBarFill => levelsBarFill;

    public Color PopupFadeColor => popupComebackFadeColor;
    public Color PopupGameStoryIconBG => popupGameStoryIconBG;
    
    public Sprite PopUpWorldResetIcon => popUpWorldResetIcon;
    public Sprite PopUpSpeedUpIcon => popUpSpeedUpIcon;
    public Sprite PopUpFortuneWheelIcon => popUpFortuneWheelIcon;
    public Sprite PopUpComebackIcon => popUpComebackIcon;
    public Sprite PopUpRateUsIcon => popUpRateUsIcon;
    
    public Color MenuBarMainBG => menuBarMainBG;
    public Color MenuBarSecondBG => menuBarSecondBG;
    public Color MenuButtonNormalMainBG => menuButtonNormalMainBG;
    public Color MenuButtonNormalSecondBG => menuButtonNormalSecondBG;
    public Color MenuButtonPressedBG => menuButtonPressedBG;
    public Color MenuButtonIconBG => menuButtonIconBG;
    public Color MenuButtonDisabled => menuButtonDisabled;
    
    public Color FortuneWheelX2BG => fortuneWheelX2BG;  
    public Color FortuneWheelX3BG => fortuneWheelX3BG; 
    public Color FortuneWheelX4BG => fortuneWheelX4BG;   
    public Color FortuneWheelX2TextBG => fortuneWheelX2TextBG;  
    public Color FortuneWheelX3TextBG => fortuneWheelX3TextBG; 
    public Color FortuneWheelX4TextBG => fortuneWheelX4TextBG; 
    public Color FortuneWheelArrow => fortuneWheelArrow;   
    
    /// <summary>
    /// These and the other Sprite getters return null for a sprite never assigned, because sprite
    /// fields, unlike the colors, have no initializer.
    /// </summary>
    public Sprite WorldBG => worldBG;
    public Sprite NextEraImage => nextEraImage;
    public Sprite EngineersResetIcon => engineersResetIcon;
    #endregion
}
