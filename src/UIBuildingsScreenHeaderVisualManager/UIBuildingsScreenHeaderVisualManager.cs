/*
 * Styles the buildings screen header and wires its multi-buy button. InitialSetup sets the panel
 * and text background materials. RefreshTheme colours the title and its shadow and points both
 * localisation components at the current world's term. Init hands the multi-buy button to the
 * tutorial before initialising it.
 */
using I2.Loc;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIBuildingsScreenHeaderVisualManager : UIRefreshableItem
{
    [SerializeField]
    [Required]
    private Image bg;

    [SerializeField]
    [Required]
    private Image titleBg;

    [SerializeField]
    [Required]
    private TextMeshProUGUI title;

    [SerializeField]
    [Required]
    private TextMeshProUGUI titleShadow;

    [SerializeField]
    [Required]
    private UIMultiBuyButtonController multiBuyButtonController;

    [SerializeField]
    [Required]
    private Localize localizeTitle;

    [SerializeField]
    [Required]
    private Localize localizeTitleShadow;

    public void Init(Tutorial.TutorialData tutorialData)
    {
        // The tutorial receives the button object before the controller's Init runs; tutorialData
        // must not be null.
        tutorialData.MultiBuyButton = multiBuyButtonController.gameObject;
        multiBuyButtonController.Init();
    }

    public override void InitialSetup()
    {
        bg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.Panel);
        titleBg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.TextBackground);
    }

    public override void RefreshTheme(UITheme theme)
    {
        title.color = theme.ScreenHeaderTitleTextColor;
        titleShadow.color = theme.ScreenHeaderTitleShadowColor;
        // Title and shadow get the same term so the shadow shows the same text.
        localizeTitle.SetTerm(TermManager.GetWorldTerm(theme.WorldName));
        localizeTitleShadow.SetTerm(TermManager.GetWorldTerm(theme.WorldName));
    }
}
