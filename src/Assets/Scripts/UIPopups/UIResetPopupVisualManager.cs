/*
 * Visual side of the reset popup. Init prepares the yes and no buttons and starts hidden, and Show
 * switches both buttons and the holder on. InitialSetup assigns the logo material to the warning
 * icon and the popup material to the content background. RefreshTheme applies the popup title
 * colours and gives both texts the description colour.
 */
using I2.Loc;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIResetPopupVisualManager : UIRefreshableItem
{
    [SerializeField, Required] private GameObject holder;
    [SerializeField, Required] private UIOrange3DButtonVisuals yesButton;
    [SerializeField, Required] private UIOrange3DButtonVisuals noButton;
    [SerializeField, Required] private TextMeshProUGUI title;
    [SerializeField, Required] private TextMeshProUGUI titleShadow;
    [SerializeField, Required] private TextMeshProUGUI firstText;
    [SerializeField, Required] private TextMeshProUGUI secondText;
    [SerializeField, Required] private Image warningLogo;
    [SerializeField, Required] private Image contentBg;

    public void Init()
    {
        yesButton.Init();
        noButton.Init();

        Hide();
    }

    public void Show()
    {
        // Both buttons are switched on at every showing, so the popup has them even if they were
        // deactivated since the last one.
        yesButton.gameObject.SetActive(true);
        noButton.gameObject.SetActive(true);
        holder.SetActive(true);
    }

    public void Hide()
    {
        holder.SetActive(false);
    }

    public override void InitialSetup()
    {
        warningLogo.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.Logo);
        contentBg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.StoryNotePopupBg);
    }

    public override void RefreshTheme(UITheme theme)
    {
        title.color = theme.PopupsTitleTextColor;
        titleShadow.color = theme.PopupsTitleTextShadowColor;
        firstText.color = theme.ComebackPopupDescriptionTextsColor;
        secondText.color = theme.ComebackPopupDescriptionTextsColor;
    }
}
