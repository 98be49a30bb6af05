/*
 * Shows the reset-offer popup and fills its localized text. Init prepares the video button with
 * its activity check and the no button, then starts hidden. Show logs a display event and sets the
 * BONUS_ENGINEERS and BONUS parameters from the given Cash. RefreshTheme recolours the title, its
 * shadow and the description.
 */
using I2.Loc;
using IdleCore;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIResetOfferPopupVisualManager : UIRefreshableItem
{
    [SerializeField, Required] private GameObject holder;
    [SerializeField, Required] private Image titleBg;
    [SerializeField, Required] private Image mainAreaBg;
    [SerializeField, Required] private TextMeshProUGUI title;
    [SerializeField, Required] private TextMeshProUGUI titleShadow;
    [SerializeField, Required] private TextMeshProUGUI descriptionText;
    [SerializeField, Required] private UIOrange3DButtonVisuals videoButton;
    [SerializeField, Required] private UIOrange3DButtonVisuals noButton;
    [SerializeField, Required] private LocalizationParamsManager localizationParamsManager;

    public void Init(ShouldBeButtonActive shouldBeVideoButtonActive)
    {
        videoButton.Init(shouldBeVideoButtonActive);
        noButton.Init();

        Hide();
    }

    public void Show(Cash bonus)
    {
        SelbeDor.Offers.ResetBonus.Displayed.LogEvent();

        videoButton.gameObject.SetActive(true);
        holder.SetActive(true);
        // BONUS_ENGINEERS is the value and the suffix joined by a space, e.g. value 1.5 and suffix
        // K give "1.5 K".
        localizationParamsManager.SetParameterValue("BONUS_ENGINEERS", string.Format("{0} {1}", bonus.ValueAsString().value, bonus.ValueAsString().suffix));
        // The second figure is the bonus multiplied by the per-engineer setting, e.g. 10 times 2
        // gives 20.
        Cash bonusToProductivity = new Cash(bonus.Value * DBs.CommonSettings.BonusPerEngineer);
        // BONUS always has a space after the number, and a non-empty suffix gets one more after
        // it, so no suffix gives "20 " and suffix K gives "1.5 K ".
        string space = bonusToProductivity.ValueAsString().suffix == string.Empty ? string.Empty : " ";
        localizationParamsManager.SetParameterValue("BONUS", string.Format("{0} {1}{2}", bonusToProductivity.ValueAsString().value, bonusToProductivity.ValueAsString().suffix, space));
    }

    public void Hide()
    {
        holder.SetActive(false);
    }

    public override void InitialSetup()
    {
        titleBg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.StoryNotePopupBg);
        mainAreaBg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.StoryNotePopupBg);
    }

    public override void RefreshTheme(UITheme theme)
    {
        title.color = theme.PopupsTitleTextColor;
        titleShadow.color = theme.PopupsTitleTextShadowColor;
        descriptionText.color = theme.ComebackPopupDescriptionTextsColor;
    }
}
