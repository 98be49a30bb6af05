/*
 * Holds the rate-us popup's visuals: Init prepares the rate-now button and starts hidden, Show and
 * Hide switch the holder object, and InitialSetup gives both backgrounds the same global popup
 * material.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class UIRateUsPopupVisualManager : UIRefreshableItem
{
    [SerializeField, Required] private GameObject holder;
    [SerializeField, Required] private Image titleBg;
    [SerializeField, Required] private Image contentBg;
    [SerializeField, Required] private UIOrange3DButtonVisuals rateNowButton;

    public void Init()
    {
        rateNowButton.Init();
        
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
        titleBg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.StoryNotePopupBg);
        contentBg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.StoryNotePopupBg);
    }

    /// <summary>
    /// Applies no theme colours, so the popup keeps the colours it already has.
    /// </summary>
    public override void RefreshTheme(UITheme theme)
    {

    }
}
