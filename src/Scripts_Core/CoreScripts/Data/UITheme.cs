/*
 * Holds one world's visual and audio theme as data edited in the inspector: colors, sprites, audio
 * clips, a GameObject reference and many values of the UITheme3ColorsObject type, sorted by screen
 * into Odin foldout groups. Each value lives in a private serialized field, and a get-only
 * property exposes it, so other code can read the theme but cannot reassign its fields. Nothing
 * here computes, checks or falls back at run time: a caller gets exactly what the serialized data
 * holds. Some properties are aliases that return a field under a second name, so one stored value
 * drives two parts of the UI. A numeric world ID and a world name sit alongside the presentation
 * data.
 */
using RSG;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using System;
using TMPro;

/// <summary>
/// The class is marked Serializable and derives from no Unity type, so Unity stores a theme inline,
/// as part of whatever serialized object holds a field of this type, rather than as its own asset.
/// Its values are edited and saved through that owner's inspector.
/// </summary>
[Serializable]
public class UITheme
{
    /// <summary>
    /// FoldoutGroup only decides which collapsible heading the Odin inspector shows a field under.
    /// It has no effect on serialization or on the values read at run time, so moving a field to
    /// another group changes nothing in play. Renaming a serialized field is different: its stored
    /// value is lost unless the old name is migrated.
    /// </summary>
    [FoldoutGroup("General")]
    [SerializeField] AudioClip music;
    /// <summary>
    /// Each property of this kind is get-only and returns its backing field directly. For a
    /// reference such as this AudioClip, it returns null when nothing was assigned in the
    /// inspector, so code that plays or shows the value must handle that case.
    /// </summary>
    public AudioClip Music { get { return music; } }

    [FoldoutGroup("General")]
    [SerializeField] AudioClip advanceToNextEra;
    public AudioClip AdvanceToNextEra { get { return advanceToNextEra; } }

    /// <summary>
    /// Color fields start as Color.magenta. A value saved in the inspector replaces that
    /// initializer. If a UI element reads back magenta, the field behind it was never set for the
    /// theme in use.
    /// </summary>
    [FoldoutGroup("General")]
    [SerializeField] Color generalGreyButtonTextColor = Color.magenta;
    public Color GeneralGreyButtonTextColor { get { return generalGreyButtonTextColor; } }

    [FoldoutGroup("General")]
    [SerializeField] Color generalGreyButtonTextShadowColor = Color.magenta;
    public Color GeneralGreyButtonTextShadowColor { get { return generalGreyButtonTextShadowColor; } }

    [FoldoutGroup("General")]
    [SerializeField] Color generalPurpleButtonTextShadowColor = Color.magenta;
    public Color GeneralPurpleButtonTextShadowColor { get { return generalPurpleButtonTextShadowColor; } }

    /// <summary>
    /// worldID starts at 0 and is read only through WorldID. Nothing in this class checks that two
    /// themes carry different IDs, so keeping them distinct is up to whoever fills in the data.
    /// </summary>
    [FoldoutGroup("General")]
    [SerializeField] int worldID = 0;
    public int WorldID { get { return worldID; } }

    [FoldoutGroup("General")]
    [SerializeField] string worldName;
    public string WorldName { get { return worldName; } }

    /// <summary>
    /// Sprite fields have no initializer, so an unassigned sprite reads back as null through its
    /// property. Unlike the Required fields further down, the inspector does not flag these when
    /// they are left unset.
    /// </summary>
    [FoldoutGroup("General")]
    [SerializeField] Sprite screwSprite;
    public Sprite ScrewSprite { get { return screwSprite; } }

    [FoldoutGroup("General")]
    [SerializeField] Sprite standardBannerPattern;
    public Sprite StandardBannerPattern { get { return standardBannerPattern; } }

    /// <summary>
    /// No default is set here for UITheme3ColorsObject fields. Whatever the serialized data holds
    /// is handed out unchanged, and this holds for every field of that type below.
    /// </summary>
    [FoldoutGroup("General")]
    [SerializeField] UITheme3ColorsObject coinInactiveColors;
    public UITheme3ColorsObject CoinInactiveColors { get { return coinInactiveColors; } }

    [FoldoutGroup("General")]
    [SerializeField] Color diamondInactiveTriangleColor;
    public Color DiamondInactiveTriangleColor { get { return diamondInactiveTriangleColor; } }

    /// <summary>
    /// The Top Panel group holds plain single colors for that panel's texts and settings button
    /// background. Each one reads back magenta until it is set.
    /// </summary>
    [FoldoutGroup("Top Panel")]
    [SerializeField] Color topPanelCoinsTextColor = Color.magenta;
    public Color TopPanelCoinsTextColor { get { return topPanelCoinsTextColor; } }

    [FoldoutGroup("Top Panel")]
    [SerializeField] Color topPanelPremiumCurrencyTextColor = Color.magenta;
    public Color TopPanelPremiumCurrencyTextColor { get { return topPanelPremiumCurrencyTextColor; } }

    [FoldoutGroup("Top Panel")]
    [SerializeField] Color topPanelSettingsButtonBg = Color.magenta;
    public Color TopPanelSettingsButtonBg { get { return topPanelSettingsButtonBg; } }

    [FoldoutGroup("Top Panel")]
    [SerializeField] Sprite topPanelBgIPhoneXPattern;
    /// <summary>
    /// This top panel pattern is a separate sprite from StandardBannerPattern. The class does not
    /// choose between the two, so the code drawing the panel decides when each applies.
    /// </summary>
    public Sprite TopPanelBgIPhoneXPattern { get { return topPanelBgIPhoneXPattern; } }

    /// <summary>
    /// The Bottom Panel group has one color for buttons at rest and two more for the pressed state,
    /// one for the button and one for its icon. All three are stored independently, so the pressed
    /// look does not follow automatically from the normal one.
    /// </summary>
    [FoldoutGroup("Bottom Panel")]
    [SerializeField] Color bottomPanelButtonsBg = Color.magenta;
    public Color BottomPanelButtonsBg { get { return bottomPanelButtonsBg; } }

    [FoldoutGroup("Bottom Panel")]
    [SerializeField] Color bottomPanelButtonPressedBg = Color.magenta;
    public Color BottomPanelButtonPressedBg { get { return bottomPanelButtonPressedBg; } }

    [FoldoutGroup("Bottom Panel")]
    [SerializeField] Color bottomPanelButtonIconPressedBg = Color.magenta;
    public Color BottomPanelButtonIconPressedBg { get { return bottomPanelButtonIconPressedBg; } }

    [FoldoutGroup("Bottom Panel")]
    [SerializeField] Color bottomPanelTimerTextColor = Color.magenta;
    public Color BottomPanelTimerTextColor { get { return bottomPanelTimerTextColor; } }

    [FoldoutGroup("Bottom Panel")]
    [SerializeField] Sprite bottomPanelBgPattern;
    public Sprite BottomPanelBgPattern { get { return bottomPanelBgPattern; } }

    [FoldoutGroup("Bottom Panel")]
    [SerializeField] UITheme3ColorsObject bottomPanelTimerColors;
    public UITheme3ColorsObject BottomPanelTimerColors { get { return bottomPanelTimerColors; } }

    /// <summary>
    /// The Screen Header group holds single colors for the header title and the multibuy button.
    /// The three-color set for that same button is held in the Presets group, under
    /// standardHeaderMultiBuyButtonColors.
    /// </summary>
    [FoldoutGroup("Screen Header")]
    [SerializeField] Color screenHeaderTitleTextColor = Color.magenta;
    public Color ScreenHeaderTitleTextColor { get { return screenHeaderTitleTextColor; } }

    [FoldoutGroup("Screen Header")]
    [SerializeField] Color screenHeaderTitleShadowColor = Color.magenta;
    public Color ScreenHeaderTitleShadowColor { get { return screenHeaderTitleShadowColor; } }

    [FoldoutGroup("Screen Header")]
    [SerializeField] Color screenHeaderMultibuyButtonBg = Color.magenta;
    public Color ScreenHeaderMultibuyButtonBg { get { return screenHeaderMultibuyButtonBg; } }

    [FoldoutGroup("Screen Header")]
    [SerializeField] Color screenHeaderMultibuyButtonTextColor = Color.magenta;
    public Color ScreenHeaderMultibuyButtonTextColor { get { return screenHeaderMultibuyButtonTextColor; } }

    [FoldoutGroup("Screen Header")]
    [SerializeField] Color screenHeaderMultibuyButtonTextShadowColor = Color.magenta;
    public Color ScreenHeaderMultibuyButtonTextShadowColor { get { return screenHeaderMultibuyButtonTextShadowColor; } }

    [FoldoutGroup("Screen Panel")]
    [SerializeField] Color screenPanelBg = Color.magenta;
    /// <summary>
    /// Property names do not always match their fields letter for letter, as with ScrenPanelBg
    /// here. To trace a value, follow the field that each getter returns rather than the property
    /// name.
    /// </summary>
    public Color ScrenPanelBg { get { return screenPanelBg; } }

    [FoldoutGroup("Screen Panel")]
    [SerializeField] Color screenPanelBuildingBg = Color.magenta;
    public Color ScreenPanelBuildingBg { get { return screenPanelBuildingBg; } }

    [FoldoutGroup("Screen Panel")]
    [SerializeField] Color screenPanelBuildingIconBg = Color.magenta;
    public Color ScreenPanelBuildingIconBg { get { return screenPanelBuildingIconBg; } }

    [FoldoutGroup("Screen Panel")]
    [SerializeField] Color screenPanelInfoButtonTextColor = Color.magenta;
    public Color ScreenPanelInfoButtonTextColor { get { return screenPanelInfoButtonTextColor; } }

    [FoldoutGroup("Screen Panel")]
    [SerializeField] Color screenPanelInfoButtonTextShadowColor = Color.magenta;
    public Color ScreenPanelInfoButtonTextShadowColor { get { return screenPanelInfoButtonTextShadowColor; } }

    [FoldoutGroup("Screen Panel")]
    [SerializeField] Color screenPanelIncomeBarBg = Color.magenta;
    public Color ScreenPanelIncomeBarBg { get { return screenPanelIncomeBarBg; } }

    [FoldoutGroup("Screen Panel")]
    [SerializeField] Color screenPanelIncomeBarFill = Color.magenta;
    public Color ScreenPanelIncomeBarFill { get { return screenPanelIncomeBarFill; } }

    [FoldoutGroup("Screen Panel")]
    [SerializeField] Color screenPanelIncomeBarAnimBgColor = Color.magenta;
    public Color ScreenPanelIncomeBarAnimBgColor { get { return screenPanelIncomeBarAnimBgColor; } }

    [FoldoutGroup("Screen Panel")]
    [SerializeField] Color screenPanelIncomeBarAnimFillColor = Color.magenta;
    public Color ScreenPanelIncomeBarAnimFillColor { get { return screenPanelIncomeBarAnimFillColor; } }

    [FoldoutGroup("Screen Panel")]
    [SerializeField] Color screenPanelUpgradeButtonTextColor = Color.magenta;
    public Color ScreenPanelUpgradeButtonTextColor { get { return screenPanelUpgradeButtonTextColor; } }

    [FoldoutGroup("Screen Panel")]
    [SerializeField] Color screenPanelUpgradeButtonTextShadowColor = Color.magenta;
    public Color ScreenPanelUpgradeButtonTextShadowColor { get { return screenPanelUpgradeButtonTextShadowColor; } }

    [FoldoutGroup("Screen Panel")]
    [SerializeField] Color screenPanelUpgradeButtonCostTextColor = Color.magenta;
    public Color ScreenPanelUpgradeButtonCostTextColor { get { return screenPanelUpgradeButtonCostTextColor; } }

    /// <summary>
    /// Each of the three level lists starts with three magenta entries. The inspector can change
    /// how many entries a list holds, and nothing here keeps the three lists the same length. Code
    /// that indexes them by level must stay within the count actually stored: with the default
    /// data, indexes 0, 1 and 2 are valid and index 3 throws ArgumentOutOfRangeException.
    /// </summary>
    [FoldoutGroup("Screen Panel")]
    [SerializeField] List<Color> screenPanelLevelsBarBG = new List<Color>() { Color.magenta, Color.magenta, Color.magenta };
    /// <summary>
    /// Returns the live List instance, not a copy. A caller that adds, removes or replaces entries
    /// changes the theme itself for every later reader.
    /// </summary>
    public List<Color> ScreenPanelLevelsBarBG { get { return screenPanelLevelsBarBG; } }

    /// <summary>
    /// Like the background list above, this returns the live List, and its length is whatever was
    /// saved, not necessarily three.
    /// </summary>
    [FoldoutGroup("Screen Panel")]
    [SerializeField] List<Color> screenPanelLevelsBarFill = new List<Color>() { Color.magenta, Color.magenta, Color.magenta };
    public List<Color> ScreenPanelLevelsBarFill { get { return screenPanelLevelsBarFill; } }

    /// <summary>
    /// The text colors are indexed the same way as the two bar lists. If this list is shorter than
    /// those, a level that has bar colors can still fail when its text color is looked up.
    /// </summary>
    [FoldoutGroup("Screen Panel")]
    [SerializeField] List<Color> screenPanelLevelTextColors = new List<Color>() { Color.magenta, Color.magenta, Color.magenta };
    public List<Color> ScreenPanelLevelTextColors { get { return screenPanelLevelTextColors; } }

    /// <summary>
    /// The locked garage colors are a three-color set. They are read independently of the single
    /// lock color below; neither is derived from the other.
    /// </summary>
    [FoldoutGroup("Screen Panel")]
    [SerializeField] UITheme3ColorsObject screenPanelLockedGarageColors;
    public UITheme3ColorsObject ScreenPanelLockedGarageColors { get { return screenPanelLockedGarageColors; } }


    /// <summary>
    /// A single Color for the lock shown in a garage, kept apart from the three-color set above.
    /// The blank line before it marks no change of group, since the foldout name is the same.
    /// </summary>
    [FoldoutGroup("Screen Panel")]
    [SerializeField] Color screenPanelLockInGarageColor = Color.magenta;
    public Color ScreenPanelLockInGarageColor { get { return screenPanelLockInGarageColor; } }

    /// <summary>
    /// Required is an Odin inspector attribute. It marks the field with an error in the editor
    /// while it is unset, but it does not stop the game from running, so NextWorldName can still be
    /// unset at run time.
    /// </summary>
    [FoldoutGroup("World Advance")]
    [SerializeField, Required] string nextWorldName;
    public string NextWorldName { get { return nextWorldName; } }

    /// <summary>
    /// Also Required. As with the name above, the check happens only in the inspector, so code that
    /// shows the teaser image should still handle null.
    /// </summary>
    [FoldoutGroup("World Advance")]
    [SerializeField, Required] Sprite nextWorldTeaserImage;
    public Sprite NextWorldTeaserImage { get { return nextWorldTeaserImage; } }

    [FoldoutGroup("World Advance")]
    [SerializeField] Color nextWorldButtonCostTextColor = Color.magenta;
    public Color NextWorldButtonCostTextColor { get { return nextWorldButtonCostTextColor; } }

    [FoldoutGroup("World Advance")]
    [SerializeField] Color nextWorldButtonCostTextShadowColor = Color.magenta;
    public Color NextWorldButtonCostTextShadowColor { get { return nextWorldButtonCostTextShadowColor; } }

    [FoldoutGroup("World Advance")]
    [SerializeField] Color nextWorldButtonTextColor = Color.magenta;
    public Color NextWorldButtonTextColor { get { return nextWorldButtonTextColor; } }

    [FoldoutGroup("World Advance")]
    [SerializeField] Color nextWorldButtonTextShadowColor = Color.magenta;
    public Color NextWorldButtonTextShadowColor { get { return nextWorldButtonTextShadowColor; } }

    /// <summary>
    /// Each field in the Upgrades Screen group is exposed twice, once under an UpgradesScreen name
    /// and once under a ShopScreen name, and both names read the same stored value.
    /// </summary>
    [FoldoutGroup("Upgrades Screen")]
    [SerializeField] Color upgradesScreenElemBg = Color.magenta;
    public Color UpgradesScreenElemBg { get { return upgradesScreenElemBg; } }
    /// <summary>
    /// ShopScreenElemBg returns the same field as UpgradesScreenElemBg. Editing this one value
    /// recolors both screens, and they cannot differ while they share the field.
    /// </summary>
    public Color ShopScreenElemBg { get { return upgradesScreenElemBg; } }

    [FoldoutGroup("Upgrades Screen")]
    [SerializeField] Color upgradesScreenIconBg = Color.magenta;
    public Color UpgradesScreenIconBg { get { return upgradesScreenIconBg; } }
    /// <summary>
    /// This is an alias of UpgradesScreenIconBg, so the shop and upgrades icon backgrounds always
    /// match.
    /// </summary>
    public Color ShopScreenIconBg { get { return upgradesScreenIconBg; } }

    [FoldoutGroup("Upgrades Screen")]
    [SerializeField] Color upgradesScreenElemNameTextColor = Color.magenta;
    public Color UpgradesScreenElemNameTextColor { get { return upgradesScreenElemNameTextColor; } }
    /// <summary>
    /// The name color is shared between the two screens in the same way, through a second getter on
    /// one field.
    /// </summary>
    public Color ShopScreenElemNameTextColor { get { return upgradesScreenElemNameTextColor; } }

    [FoldoutGroup("Upgrades Screen")]
    [SerializeField] Color upgradesScreenElemTargetTextColor = Color.magenta;
    public Color UpgradesScreenElemTargetTextColor { get { return upgradesScreenElemTargetTextColor; } }
    public Color ShopScreenElemTargetTextColor { get { return upgradesScreenElemTargetTextColor; } }

    [FoldoutGroup("Upgrades Screen")]
    [SerializeField] Color upgradesScreenBonusTextMainColor = Color.magenta;
    public Color UpgradesScreenBonusTextMainColor { get { return upgradesScreenBonusTextMainColor; } }
    /// <summary>
    /// The main and secondary bonus text colors are both aliased. The shop screen therefore reuses
    /// both bonus colors of the upgrades screen, not just one.
    /// </summary>
    public Color ShopScreenBonusTextMainColor { get { return upgradesScreenBonusTextMainColor; } }

    [FoldoutGroup("Upgrades Screen")]
    [SerializeField] Color upgradesScreenBonusTextSecondaryColor = Color.magenta;
    public Color UpgradesScreenBonusTextSecondaryColor { get { return upgradesScreenBonusTextSecondaryColor; } }
    public Color ShopScreenBonusTextSecondaryColor { get { return upgradesScreenBonusTextSecondaryColor; } }

    /// <summary>
    /// The Story Note Popup group holds single colors for the title, note text and exit button,
    /// plus a three-color set for the clouds. The popup's note background and the exit button's
    /// three-color set are read from presets further down.
    /// </summary>
    [FoldoutGroup("Story Note Popup")]
    [SerializeField] Color storyNotePopupTitleTextColor = Color.magenta;
    public Color StoryNotePopupTitleTextColor { get { return storyNotePopupTitleTextColor; } }

    [FoldoutGroup("Story Note Popup")]
    [SerializeField] Color storyNotePopupTitleTextShadowColor = Color.magenta;
    public Color StoryNotePopupTitleTextShadowColor { get { return storyNotePopupTitleTextShadowColor; } }

    [FoldoutGroup("Story Note Popup")]
    [SerializeField] Color storyNotePopupNoteTextColor = Color.magenta;
    public Color StoryNotePopupNoteTextColor { get { return storyNotePopupNoteTextColor; } }

    [FoldoutGroup("Story Note Popup")]
    [SerializeField] Color storyNotePopupExitButtonTextColor = Color.magenta;
    public Color StoryNotePopupExitButtonTextColor { get { return storyNotePopupExitButtonTextColor; } }

    [FoldoutGroup("Story Note Popup")]
    [SerializeField] Color storyNotePopupExitButtonTextShadowColor = Color.magenta;
    public Color StoryNotePopupExitButtonTextShadowColor { get { return storyNotePopupExitButtonTextShadowColor; } }

    [FoldoutGroup("Story Note Popup")]
    [SerializeField] Color storyNotePopupExitButtonBg = Color.magenta;
    public Color StoryNotePopupExitButtonBg { get { return storyNotePopupExitButtonBg; } }

    /// <summary>
    /// The field is spelled storyNotePopupShadowBG and the property StoryNotePopupShadowBg. Unity
    /// matches saved data by field name, so renaming the field to match would drop the stored
    /// color.
    /// </summary>
    [FoldoutGroup("Story Note Popup")]
    [SerializeField] Color storyNotePopupShadowBG = Color.magenta;
    public Color StoryNotePopupShadowBg { get { return storyNotePopupShadowBG; } }

    [FoldoutGroup("Story Note Popup")]
    [SerializeField] UITheme3ColorsObject storyNotePopupCloudsColors;
    public UITheme3ColorsObject StoryNotePopupCloudsColors { get { return storyNotePopupCloudsColors; } }

    /// <summary>
    /// The Popups group holds values meant for popups in general, as opposed to the groups for
    /// specific popups around it.
    /// </summary>
    [FoldoutGroup("Popups")]
    [SerializeField] Color popupsUnderFrameShadowColor = Color.magenta;
    public Color PopupsUnderFrameShadowColor { get { return popupsUnderFrameShadowColor; } }

    [FoldoutGroup("Popups")]
    [SerializeField] Color popupsBgColor = Color.magenta;
    public Color PopupsBgColor { get { return popupsBgColor; } }

    [FoldoutGroup("Popups")]
    [SerializeField] Color popupsTitleColor = Color.magenta;
    /// <summary>
    /// PopupsTitleTextColor reads popupsTitleColor; the property adds Text to the field's name. The
    /// shadow color below follows the same pattern.
    /// </summary>
    public Color PopupsTitleTextColor { get { return popupsTitleColor; } }

    [FoldoutGroup("Popups")]
    [SerializeField] Color popupsTitleShadowColor = Color.magenta;
    public Color PopupsTitleTextShadowColor { get { return popupsTitleShadowColor; } }

    /// <summary>
    /// The four corner patterns are independent sprites with nothing tying them together. A theme
    /// can fill some corners and leave others null.
    /// </summary>
    [FoldoutGroup("Popups")]
    [SerializeField] Sprite popupPatternBottomLeft;
    public Sprite PopupPatternBottomLeft { get { return popupPatternBottomLeft; } }

    [FoldoutGroup("Popups")]
    [SerializeField] Sprite popupPatternBottomRight;
    public Sprite PopupPatternBottomRight { get { return popupPatternBottomRight; } }

    [FoldoutGroup("Popups")]
    [SerializeField] Sprite popupPatternTopLeft;
    public Sprite PopupPatternTopLeft { get { return popupPatternTopLeft; } }

    [FoldoutGroup("Popups")]
    [SerializeField] Sprite popupPatternTopRight;
    public Sprite PopupPatternTopRight { get { return popupPatternTopRight; } }

    /// <summary>
    /// The Comeback Popup group has two text colors, and only the first one is also exposed under a
    /// shop name.
    /// </summary>
    [FoldoutGroup("Comeback Popup")]
    [SerializeField] Color comebackPopupDescriptionTextsColor = Color.magenta;
    public Color ComebackPopupDescriptionTextsColor { get { return comebackPopupDescriptionTextsColor; } }
    /// <summary>
    /// ShopPopupDescriptionTextsColor is an alias of comebackPopupDescriptionTextsColor, so the
    /// shop popup and the comeback popup always share this text color. The cash text color below
    /// has no shop alias.
    /// </summary>
    public Color ShopPopupDescriptionTextsColor { get { return comebackPopupDescriptionTextsColor; } }

    [FoldoutGroup("Comeback Popup")]
    [SerializeField] Color comebackPopupCashTextsColor = Color.magenta;
    public Color ComebackPopupCashTextsColor { get { return comebackPopupCashTextsColor; } }

    /// <summary>
    /// The Required check runs only in the inspector. IconSprite and GuySprite can still be null at
    /// run time if a theme is saved without them.
    /// </summary>
    [FoldoutGroup("EngineerScreen")]
    [SerializeField, Required] Sprite iconSprite;
    public Sprite IconSprite { get { return iconSprite; } }

    [FoldoutGroup("EngineerScreen")]
    [SerializeField, Required] Sprite guySprite;
    public Sprite GuySprite { get { return guySprite; } }

    /// <summary>
    /// RayColor is the one color in the EngineerScreen group; the other two entries are sprites.
    /// </summary>
    [FoldoutGroup("EngineerScreen")]
    [SerializeField] Color rayColor = Color.magenta;
    public Color RayColor { get { return rayColor; } }

    /// <summary>
    /// This holds a GameObject reference and returns it unchanged. The class neither instantiates
    /// nor destroys it, so any caller that creates objects from it owns them.
    /// </summary>
    [FoldoutGroup("FortuneWheel")]
    [SerializeField] GameObject fortuneWheelBgGameObject;
    public GameObject FortuneWheelBgGameObject { get { return fortuneWheelBgGameObject; } }

    [FoldoutGroup("FortuneWheel")]
    [SerializeField] UITheme3ColorsObject fortuneWheelBgTopShadowColors;
    public UITheme3ColorsObject FortuneWheelBgTopShadowColors { get { return fortuneWheelBgTopShadowColors; } }

    [FoldoutGroup("FortuneWheel")]
    [SerializeField] UITheme3ColorsObject fortuneWheelFrameOuterColors;
    public UITheme3ColorsObject FortuneWheelFrameOuterColors { get { return fortuneWheelFrameOuterColors; } }

    [FoldoutGroup("FortuneWheel")]
    [SerializeField] UITheme3ColorsObject fortuneWheelFrameMiddleColors;
    public UITheme3ColorsObject FortuneWheelFrameMiddleColors { get { return fortuneWheelFrameMiddleColors; } }

    [FoldoutGroup("FortuneWheel")]
    [SerializeField] Color fortuneWheelFrameCenterColor = Color.magenta;
    public Color FortuneWheelFrameCenterColor { get { return fortuneWheelFrameCenterColor; } }

    [FoldoutGroup("FortuneWheel")]
    [SerializeField] Sprite fortuneWheelFramePatternSprite;
    public Sprite FortuneWheelFramePatternSprite { get { return fortuneWheelFramePatternSprite; } }

    [FoldoutGroup("FortuneWheel")]
    [SerializeField] UITheme3ColorsObject fortuneWheelBodyBgColors;
    public UITheme3ColorsObject FortuneWheelBodyBgColors { get { return fortuneWheelBodyBgColors; } }

    /// <summary>
    /// The two shadow fields are named with Body in the inspector, but code reads them through
    /// FortuneWheelFrameShadowBigColor and FortuneWheelFrameShadowSmallColor.
    /// </summary>
    [FoldoutGroup("FortuneWheel")]
    [SerializeField] Color fortuneWheelBodyShadowBigColor = Color.magenta;
    /// <summary>
    /// This getter returns fortuneWheelBodyShadowBigColor, not a frame field. A search for a frame
    /// shadow field name therefore finds nothing.
    /// </summary>
    public Color FortuneWheelFrameShadowBigColor { get { return fortuneWheelBodyShadowBigColor; } }

    [FoldoutGroup("FortuneWheel")]
    [SerializeField] Color fortuneWheelBodyShadowSmallColor = Color.magenta;
    public Color FortuneWheelFrameShadowSmallColor { get { return fortuneWheelBodyShadowSmallColor; } }

    [FoldoutGroup("FortuneWheel")]
    [SerializeField] UITheme3ColorsObject fortuneWheelSpinButtonColors;
    public UITheme3ColorsObject FortuneWheelSpinButtonColors { get { return fortuneWheelSpinButtonColors; } }

    [FoldoutGroup("FortuneWheel")]
    [SerializeField] UITheme3ColorsObject fortuneWheelPointerColors;
    public UITheme3ColorsObject FortuneWheelPointerColors { get { return fortuneWheelPointerColors; } }

    [FoldoutGroup("FortuneWheel")]
    [SerializeField] Color fortuneWheelPointerBg = Color.magenta;
    public Color FortuneWheelPointerBg { get { return fortuneWheelPointerBg; } }

    /// <summary>
    /// The numbers on the wheel take a three-color set, while the button outline below is a single
    /// Color, and the two are set separately.
    /// </summary>
    [FoldoutGroup("FortuneWheel")]
    [SerializeField] UITheme3ColorsObject fortuneWheelNumbersColors;
    public UITheme3ColorsObject FortuneWheelNumbersColors { get { return fortuneWheelNumbersColors; } }

    [FoldoutGroup("FortuneWheel")]
    [SerializeField] Color fortuneWheelButtonsOutline = Color.magenta;
    public Color FortuneWheelButtonsOutline { get { return fortuneWheelButtonsOutline; } }

    /// <summary>
    /// The Settings group has two background shades, stored as separate colors; the darker one is
    /// not computed from the base color.
    /// </summary>
    [FoldoutGroup("Settings")]
    [SerializeField] Color settingsBgColor = Color.magenta;
    public Color SettingsBgColor { get { return settingsBgColor; } }

    [FoldoutGroup("Settings")]
    [SerializeField] Color settingsBgDarkerColor = Color.magenta;
    public Color SettingsBgDarkerColor { get { return settingsBgDarkerColor; } }

    [FoldoutGroup("Settings")]
    [SerializeField] UITheme3ColorsObject settingsFlagBgColors;
    public UITheme3ColorsObject SettingsFlagBgColors { get { return settingsFlagBgColors; } }

    /// <summary>
    /// The Presets group holds named UITheme3ColorsObject values. Several are exposed below under
    /// screen-specific names instead of their own, so one preset can color more than one element.
    /// </summary>
    [FoldoutGroup("Presets")]
    [SerializeField] UITheme3ColorsObject logoPreset;
    public UITheme3ColorsObject LogoPreset { get { return logoPreset; } }

    [FoldoutGroup("Presets")]
    [SerializeField] UITheme3ColorsObject standardPanelPreset;
    public UITheme3ColorsObject StandardPanelPreset { get { return standardPanelPreset; } }

    [FoldoutGroup("Presets")]
    [SerializeField] UITheme3ColorsObject standardText2ColorBackgroundPreset;
    public UITheme3ColorsObject StandardText2ColorBackgroundPreset { get { return standardText2ColorBackgroundPreset; } }

    [FoldoutGroup("Presets")]
    [SerializeField] UITheme3ColorsObject standardDarkText2ColorBackgroundPreset;
    public UITheme3ColorsObject StandardDarkText2ColorBackgroundPreset { get { return standardDarkText2ColorBackgroundPreset; } }

    [FoldoutGroup("Presets")]
    [SerializeField] UITheme3ColorsObject standardSecondaryButtonsPreset;
    public UITheme3ColorsObject StandardSecondaryButtonsPreset { get { return standardSecondaryButtonsPreset; } }

    [FoldoutGroup("Presets")]
    [SerializeField] UITheme3ColorsObject standardSecondaryButtonsIconsPreset;
    public UITheme3ColorsObject StandardSecondaryButtonsIconsPreset { get { return standardSecondaryButtonsIconsPreset; } }

    [FoldoutGroup("Presets")]
    [SerializeField] UITheme3ColorsObject standardBottomPanelButtonsPreset;
    public UITheme3ColorsObject StandardBottomPanelButtonsPreset { get { return standardBottomPanelButtonsPreset; } }

    [FoldoutGroup("Presets")]
    [SerializeField] UITheme3ColorsObject standardBottomPanelPressedButtonsTopPartPreset;
    public UITheme3ColorsObject StandardBottomPanelPressedButtonsTopPartPreset { get { return standardBottomPanelPressedButtonsTopPartPreset; } }

    [FoldoutGroup("Presets")]
    [SerializeField] UITheme3ColorsObject standardBottomPanelPressedButtonsBottomPartPreset;
    public UITheme3ColorsObject StandardBottomPanelPressedButtonsBottomPartPreset { get { return standardBottomPanelPressedButtonsBottomPartPreset; } }

    [FoldoutGroup("Presets")]
    [SerializeField] UITheme3ColorsObject standardPanelBottomButtonColorsPreset;

    /// <summary>
    /// standardHeaderMultiBuyButtonColors backs both ScreenHeaderMultibuyButtonColors and
    /// StoryNotePopupExitButtonColors. The multibuy button and the story note exit button therefore
    /// always share one color set, which is separate from the single colors in their own groups.
    /// </summary>
    [FoldoutGroup("Presets")]
    [SerializeField] UITheme3ColorsObject standardHeaderMultiBuyButtonColors;
    public UITheme3ColorsObject ScreenHeaderMultibuyButtonColors { get { return standardHeaderMultiBuyButtonColors; } }
    public UITheme3ColorsObject StoryNotePopupExitButtonColors { get { return standardHeaderMultiBuyButtonColors; } }

    [FoldoutGroup("Presets")]
    [SerializeField] UITheme3ColorsObject standardNextWorldButtonPreset;
    public UITheme3ColorsObject NextWorldButtonColors { get { return standardNextWorldButtonPreset; } }

    /// <summary>
    /// standardStoryNotePopupBgPreset backs both ShopPopupNoteBgColors and
    /// StoryNotePopupNoteBgColors. Changing it recolors the note backgrounds of both popups
    /// together.
    /// </summary>
    [FoldoutGroup("Presets")]
    [SerializeField] UITheme3ColorsObject standardStoryNotePopupBgPreset;
    public UITheme3ColorsObject ShopPopupNoteBgColors { get { return standardStoryNotePopupBgPreset; } }
    public UITheme3ColorsObject StoryNotePopupNoteBgColors { get { return standardStoryNotePopupBgPreset; } }

    [FoldoutGroup("Presets")]
    [SerializeField] UITheme3ColorsObject standardNextWorldDisabledPreset;
    /// <summary>
    /// The next world button has separate presets for its normal and disabled states. Choosing
    /// which one applies is left to the caller.
    /// </summary>
    public UITheme3ColorsObject NextWorldDisabledButtonColors { get { return standardNextWorldDisabledPreset; } }

    [FoldoutGroup("Presets")]
    [SerializeField] UITheme3ColorsObject standardIconColorsPreset;
    /// <summary>
    /// IconColors, IconClickedColors and IconDisabledColors each read their own field, so the
    /// normal, clicked and disabled looks are set independently.
    /// </summary>
    public UITheme3ColorsObject IconColors { get { return standardIconColorsPreset; } }

    [FoldoutGroup("Presets")]
    [SerializeField] UITheme3ColorsObject standardButtonColorsPreset;
    public UITheme3ColorsObject StandardButtonColors { get { return standardButtonColorsPreset; } }

    [FoldoutGroup("Presets")]
    [SerializeField] UITheme3ColorsObject standardSecondaryButtonsDisabledPreset;
    public UITheme3ColorsObject StandardSecondaryButtonsDisabledPreset { get { return standardSecondaryButtonsDisabledPreset; } }

    [FoldoutGroup("Presets")]
    [SerializeField] UITheme3ColorsObject standardDisabledButtonColorsPreset;
    /// <summary>
    /// The property is named DisabledStandardButtonColors, while its field is
    /// standardDisabledButtonColorsPreset. Callers use the property name.
    /// </summary>
    public UITheme3ColorsObject DisabledStandardButtonColors { get { return standardDisabledButtonColorsPreset; } }

    [FoldoutGroup("Presets")]
    [SerializeField] UITheme3ColorsObject standardIconClickedColorsPreset;
    public UITheme3ColorsObject IconClickedColors { get { return standardIconClickedColorsPreset; } }

    [FoldoutGroup("Presets")]
    [SerializeField] UITheme3ColorsObject standardIconDisabledColorsPreset;
    public UITheme3ColorsObject IconDisabledColors { get { return standardIconDisabledColorsPreset; } }

    [FoldoutGroup("Presets")]
    [SerializeField] UITheme3ColorsObject standardDiamondActiveColorsPreset;
    /// <summary>
    /// ShopDiamondActiveColors and ShopDiamondInactiveColors are three-color sets. They are
    /// separate from DiamondInactiveTriangleColor in the General group, which is a single Color.
    /// </summary>
    public UITheme3ColorsObject ShopDiamondActiveColors { get { return standardDiamondActiveColorsPreset; } }

    [FoldoutGroup("Presets")]
    [SerializeField] UITheme3ColorsObject standardDiamondInactiveColorsPreset;
    public UITheme3ColorsObject ShopDiamondInactiveColors { get { return standardDiamondInactiveColorsPreset; } }

    /// <summary>
    /// bottomPanelDisabled does not follow the standard...Preset naming of its group, but callers
    /// read it the same way, through BottomPanelDisabled.
    /// </summary>
    [FoldoutGroup("Presets")]
    [SerializeField] UITheme3ColorsObject bottomPanelDisabled;
    public UITheme3ColorsObject BottomPanelDisabled { get { return bottomPanelDisabled; } }

}
