/*
 * Shows the engineers screen: theme colours and sprites, plus four localized texts for current and
 * post-reset engineer counts and bonuses. Init gives the reset button to the tutorial data and
 * sets up its visuals. RefreshTexts turns each Cash value into a value and suffix pair and writes
 * the result into the matching localization parameter.
 */
using UnityEngine;
using IdleCore;
using TMPro;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using I2.Loc;

public class UIEngineersScreenVisualManager : UIRefreshableItem
{
    #region Inspector
    [SerializeField, Required]
    private Image bg;
    [SerializeField, Required]
    private Image rays;
    [SerializeField, Required]
    private Image icon;
    [SerializeField, Required]
    private Image guy;
    [SerializeField, Required]
    private TextMeshProUGUI engineersCountText;
    [SerializeField, Required]
    private TextMeshProUGUI bonusEnginersText;
    [SerializeField, Required]
    private TextMeshProUGUI resetText;
    [SerializeField, Required]
    private TextMeshProUGUI resetButtonEngineersText;
    [SerializeField, Required]
    private TextMeshProUGUI resetButtonBonusText;
    [SerializeField, Required]
    private UIOrange3DButtonVisuals resetButtonVisuals;
    [SerializeField, Required]
    private LocalizationParamsManager engineersCountTextParams;
    [SerializeField, Required]
    private LocalizationParamsManager bonusEngineersTextParams;
    [SerializeField, Required]
    private LocalizationParamsManager resetButtonEngineersTextParams;
    [SerializeField, Required]
    private LocalizationParamsManager resetButtonBonusTextParams;
    #endregion

    #region API
    /// <summary>
    /// Gives the tutorial a reference to the reset button's object; the button visuals are
    /// initialised with null arguments and false.
    /// </summary>
    public void Init(Tutorial.TutorialData data)
    {
        data.ResetButton = resetButtonVisuals.gameObject;
        resetButtonVisuals.Init(null, null, false);
    }
    #endregion

    #region UIRefreshableItem
    public override void InitialSetup()
    {

    }

    public override void RefreshTheme(UITheme theme)
    {
        bg.color = theme.ScreenPanelBuildingBg;
        rays.color = theme.RayColor;
        icon.sprite = theme.IconSprite;
        guy.sprite = theme.GuySprite;
    }
    #endregion
    /// <summary>
    /// The bonus texts put a space before the suffix only when there is one, e.g. value 1.5 with
    /// suffix K gives "1.5 K", and with an empty suffix gives "1.5". The count texts always insert
    /// the space, so an empty suffix leaves a trailing space.
    /// </summary>
    public void RefreshTexts(Cash currentEngineersCount, Cash currentEngineersBonus, 
        Cash additionalResetEngineersCount, Cash additionalResetEngineersBonus)
    {
        var currentBonusSuffixSeparator = (currentEngineersBonus.ValueAsString().suffix == string.Empty ? string.Empty : " ");
        var additionalBonusSuffixSeparator = (additionalResetEngineersBonus.ValueAsString().suffix == string.Empty ? string.Empty : " ");
        engineersCountTextParams.SetParameterValue("ENGINEER_COUNT", currentEngineersCount.ValueAsString().value + 
            " " + currentEngineersCount.ValueAsString().suffix, true);
        bonusEngineersTextParams.SetParameterValue("BONUS", currentEngineersBonus.ValueAsString().value + currentBonusSuffixSeparator + 
            currentEngineersBonus.ValueAsString().suffix, true);
        resetButtonEngineersTextParams.SetParameterValue("ENGINEER_COUNT", additionalResetEngineersCount.ValueAsString().value +
            " " + additionalResetEngineersCount.ValueAsString().suffix, true);
        resetButtonBonusTextParams.SetParameterValue("BONUS", additionalResetEngineersBonus.ValueAsString().value + additionalBonusSuffixSeparator +
            additionalResetEngineersBonus.ValueAsString().suffix, true);
    }
}
