/*
 * Visual half of the withdraw-consent popup. Init sets up the quit button with no state or change
 * callbacks and hides the holder, so the popup stays invisible until Show is called. InitialSetup
 * assigns global materials to the background and logo. RefreshTheme recolors the title, its shadow
 * and the description.
 */
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIWithdrawConsentPopupVisualManager : UIRefreshableItem
{
    [Required]
    [SerializeField]
    private GameObject holder;
    [Required]
    [SerializeField]
    private Image mainAreaBg;
    [Required]
    [SerializeField]
    private Image logo;

    [Required]
    [SerializeField]
    private TextMeshProUGUI title;
    [Required]
    [SerializeField]
    private TextMeshProUGUI titleShadow;

    [Required]
    [SerializeField]
    private TextMeshProUGUI descriptionText;

    [Required]
    [SerializeField]
    private UIOrange3DButtonVisuals quitButton;

    public void Init()
    {
        quitButton.Init(null, null, false);
        Hide();
    }

    public void Show()
    {
        holder.SetActive(true);
    }

    public void Hide()
    {
        holder.SetActive(false);
    }

    public override void InitialSetup()
    {
        // The background uses the story note popup's material type.
        mainAreaBg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.StoryNotePopupBg);
        logo.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.Logo);
    }

    public override void RefreshTheme(UITheme theme)
    {
        title.color = theme.PopupsTitleTextColor;
        titleShadow.color = theme.PopupsTitleTextShadowColor;
        // The description color uses the comeback popup's theme entry.
        descriptionText.color = theme.ComebackPopupDescriptionTextsColor;
    }
}
