/*
 * Styles the bottom panel. InitialSetup gives the top bar the shared panel material and
 * RefreshTheme applies the theme's button background colour and pattern sprite. Update shows the
 * fortune wheel timer only while the idle core reader reports the bonus active.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class UIBottomPanelVisualManager : UIRefreshableItem
{
    [SerializeField]
    [Required]
    private UIFortuneWheelTimerVisualController timerController;

    [SerializeField]
    [Required]
    private Image topBarBg;

    [SerializeField]
    [Required]
    private Image topBarBgPattern;

    [SerializeField]
    [Required]
    private Image buttonsBg;

    [SerializeField]
    [Required]
    private List<UIMenuButtonVisualItem> menuButtons;

    public override void InitialSetup()
    {
        topBarBg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.Panel);
    }

    public override void RefreshTheme(UITheme theme)
    {
        buttonsBg.color = theme.BottomPanelButtonsBg;
        topBarBgPattern.sprite = theme.BottomPanelBgPattern;
    }

    /// <summary>
    /// Polled every frame, so the timer appears or hides within one frame of the bonus state
    /// changing.
    /// </summary>
    private void Update()
    {
        CheckTimer();
    }

    private void CheckTimer()
    {
        if (IdleCoreManager.Instance.UIReader.IsFortuneWheelBonusAvtive())
        {
            timerController.gameObject.SetActiveIfInactive();
        }
        else
        {
            timerController.gameObject.SetInactiveIfActive();
        }
    }
}
