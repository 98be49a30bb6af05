/*
 * Drives a building's story-note button. Init stores the building ID that a click later passes to
 * the story popup. SetButtonActive records the enabled state and applies matching materials and
 * text colours, and RefreshTheme reapplies that styling from a new theme. Both paths pick the
 * SecondaryButtons or SecondaryButtonsDisabled material and the same preset channels, so they must
 * be changed together.
 */
using static DBs;
using I2.Loc;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class StoryNoteController : UIRefreshableItem
{
    [SerializeField]
    [Required]
    private GameObject storyNoteButton;

    [SerializeField]
    [Required]
    private Button button;

    [SerializeField]
    [Required]
    private TextMeshProUGUI storyNoteInfoText;

    [SerializeField]
    [Required]
    private TextMeshProUGUI storyNoteInfoTextShadow;

    [SerializeField]
    [Required]
    private Image storyNoteButtonNormalStateBG;

    [SerializeField]
    [Required]
    private Image storyNoteButtonPressedStateBG;

    private int buildingID;
    /// <summary>
    /// Remembered so RefreshTheme can restyle for the state last set by SetButtonActive; before
    /// that call it is false, giving the disabled look.
    /// </summary>
    private bool isActive;

    public void Init(int buildingID)
    {
        this.buildingID = buildingID;
    }

    /// <summary>
    /// The button object is shown in both cases; false only makes it non-interactable and greyed,
    /// never hidden.
    /// </summary>
    public void SetButtonActive(bool isActive)
    {
        this.isActive = isActive;

        storyNoteButton.SetActive(true);

        if (isActive)
        {
            button.interactable = true;
            storyNoteButtonNormalStateBG.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.SecondaryButtons);
            storyNoteButtonPressedStateBG.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.SecondaryButtons);
            // Looks up the theme whose WorldID equals the player's current world; active text
            // takes the preset's r colour and its shadow the b colour, while the disabled branch
            // uses g and r.
            storyNoteInfoText.color = DBs.UIThemeDB.Themes.Find(x => x.WorldID == CachedPlayerData.WorldID).StandardSecondaryButtonsIconsPreset.r;
            storyNoteInfoTextShadow.color = DBs.UIThemeDB.Themes.Find(x => x.WorldID == CachedPlayerData.WorldID).StandardSecondaryButtonsIconsPreset.b;
        }
        else
        {
            button.interactable = false;
            storyNoteButtonNormalStateBG.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.SecondaryButtonsDisabled);
            storyNoteButtonPressedStateBG.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.SecondaryButtonsDisabled);
            storyNoteInfoText.color = DBs.UIThemeDB.Themes.Find(x => x.WorldID == CachedPlayerData.WorldID).StandardSecondaryButtonsDisabledPreset.g;
            storyNoteInfoTextShadow.color = DBs.UIThemeDB.Themes.Find(x => x.WorldID == CachedPlayerData.WorldID).StandardSecondaryButtonsDisabledPreset.r;
        }
    }


    public override void InitialSetup()
    {

    }

    /// <summary>
    /// Uses the passed theme directly instead of looking one up by world ID.
    /// </summary>
    public override void RefreshTheme(UITheme theme)
    {
        if (isActive)
        {
            storyNoteButtonNormalStateBG.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.SecondaryButtons);
            storyNoteButtonPressedStateBG.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.SecondaryButtons);
            storyNoteInfoText.color = theme.StandardSecondaryButtonsIconsPreset.r;
            storyNoteInfoTextShadow.color = theme.StandardSecondaryButtonsIconsPreset.b;
        }
        else
        {
            storyNoteButtonNormalStateBG.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.SecondaryButtonsDisabled);
            storyNoteButtonPressedStateBG.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.SecondaryButtonsDisabled);
            storyNoteInfoText.color = theme.StandardSecondaryButtonsDisabledPreset.g;
            storyNoteInfoTextShadow.color = theme.StandardSecondaryButtonsDisabledPreset.r;
        }

        //refresh
        storyNoteButtonNormalStateBG.gameObject.SetActive(false);
        storyNoteButtonNormalStateBG.gameObject.SetActive(true);
        storyNoteButtonPressedStateBG.gameObject.SetActive(true);
        storyNoteButtonPressedStateBG.gameObject.SetActive(false);
    }

    public void OnStoryNoteButton()
    {
        // Uses the ID given to Init, which is 0 if Init was never called; null is passed as the
        // second argument.
        PopupManager.Instance.TryDisplayGameStoryPopUp(buildingID, null);
    }
}
