/*
 * Holds the EULA popup's visuals. Init prepares the agree button, fills in or hides the user ID
 * line, and leaves the popup hidden. Show and Hide only toggle the holder object. InitialSetup
 * gives both backgrounds the story note popup material, and RefreshTheme colors the texts with the
 * popup title colors and the comeback popup description color.
 */
using UnityEngine;
using IdleCore;
using TMPro;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using I2.Loc;

public class UIEulaPopupVisualManager : UIRefreshableItem
{
    #region Inspector
    [SerializeField, Required]
    private GameObject holder;
    [SerializeField, Required]
    private Image titleBg;
    [SerializeField, Required]
    private Image mainAreaBg;
    [SerializeField, Required]
    private TextMeshProUGUI title;
    [SerializeField, Required]
    private TextMeshProUGUI titleShadow;
    [SerializeField, Required]
    private TextMeshProUGUI descriptionText;
    [SerializeField, Required]
    private UIOrange3DButtonVisuals agreeButton;
    [SerializeField, Required]
    private LocalizationParamsManager userIdParams;
    [SerializeField, Required]
    private GameObject userIdObject;
    #endregion
    #region API
    public void Init(string userId)
    {
        agreeButton.Init(null, null, false);
        SetUserId(userId);
        // Starting hidden means the popup appears only once Show is called.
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
    #endregion

    #region UIRefreshableItem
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
    #endregion

    void SetUserId(string userId) {
        // On the first acceptance attempt the user ID line stays hidden. On later attempts it is
        // shown, with the ID placed in the USER_ID localization parameter.
        if(DeviceData.IsFirstGDPRAcceptTry) {
            userIdObject.SetActive(false);
        } else {
            userIdObject.SetActive(true);
            userIdParams.SetParameterValue("USER_ID", userId, true);
        }
    }
}
