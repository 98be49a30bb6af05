/*
 * Shows the main-menu speed-up button with its progress bar. RefreshVisuals takes a visibility
 * flag, an active state and a progress value. The holder appears only when the caller allows it
 * and at least one required object is active in the hierarchy. While active the bar drains as
 * progress grows; while inactive the bar hides and the shining effect plays. Init starts hidden,
 * and InitialSetup and RefreshTheme apply materials and theme colors.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISpeedUpVisualManager : UIRefreshableItem
{
    [SerializeField, Required]
    GameObject holder;
    [SerializeField, Required]
    Image bgImage;
    [SerializeField, Required]
    Image buttonOutline;
    [SerializeField, Required]
    GameObject progressBarHolder;
    [SerializeField, Required]
    Image progressBarBg;
    [SerializeField, Required]
    Image progressBarFill;
    [SerializeField, Required]
    Image progressBarFillAnimation;
    [SerializeField, Required]
    Image progressBarOutline;
    [SerializeField, Required]
    UIShiningEffect shiningEffect;

    [SerializeField, Required]
    List<GameObject> requiredObjectsToBeVisible; //speedup is visible if any of the objects in this list is enabled 

    #region Init
    public void Init()
    {
        holder.SetActive(false);
    }

    #endregion

    public override void InitialSetup()
    {
        bgImage.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.Panel);
        progressBarFillAnimation.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.FastProgressAnimation);
    }
    public override void RefreshTheme(UITheme theme)
    {
        buttonOutline.color = theme.ScreenHeaderMultibuyButtonBg;
        progressBarBg.color = theme.ScreenPanelIncomeBarBg;
        progressBarFill.color = theme.ScreenPanelIncomeBarFill;
        progressBarFillAnimation.color = theme.ScreenPanelIncomeBarAnimBgColor;
        progressBarOutline.color = theme.ScreenHeaderMultibuyButtonBg;
    }

    public void RefreshVisuals(bool isVisible, bool active, float progress)
    {
        // Both conditions must hold: isVisible and at least one listed object with
        // activeInHierarchy true. An empty list keeps the button hidden. FindAll builds a new list
        // on each call only to count it.
        bool ifAnyRequiredObjectIsVisible = isVisible && requiredObjectsToBeVisible.FindAll(x => x.gameObject.activeInHierarchy).Count > 0;

        holder.SetActive(ifAnyRequiredObjectIsVisible);

        if (ifAnyRequiredObjectIsVisible)
        {
            // Active shows the bar and stops the shine; inactive hides the bar and lets the
            // shining effect draw attention instead.
            progressBarHolder.gameObject.SetActive(active);
            progressBarFill.enabled = active;
            shiningEffect.SetVisible(!active);

            if (active)
                progressBarFill.fillAmount = 1 - progress;
        }
    }

    /// <summary>
    /// Returns the whole holder, which is the same object RefreshVisuals toggles.
    /// </summary>
    public GameObject GetObjectForTutorial() // speed-up button (at main menu) needed for tutorial
    {
        return holder;
    }
}
