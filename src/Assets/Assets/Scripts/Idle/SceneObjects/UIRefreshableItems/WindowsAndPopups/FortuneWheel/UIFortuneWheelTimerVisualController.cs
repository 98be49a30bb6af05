/*
 * Shows how long the fortune wheel bonus has left, as hours and minutes written into localization
 * parameters. While enabled, a coroutine reads the time left from IdleCoreManager's UIReader once
 * per second. The background gets its own material instance, which the theme then colors.
 */
using System;
using System.Collections;
using DG.Tweening;
using I2.Loc;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIFortuneWheelTimerVisualController : UIRefreshableItem
{
    #region Inspector serializable fields
    [SerializeField, Required] private Image timerBG;
    [SerializeField, Required] private TextMeshProUGUI timerText;
    [SerializeField, Required] private LocalizationParamsManager timerTextParams;
    #endregion

    #region Private variables
    object timeleftBG;
    #endregion

    #region UIRefreshableItem fucntions
    public override void InitialSetup()
    {
        // An instantiated material rather than a shared one, so SetColors in RefreshTheme recolors
        // only this timer background.
        timerBG.material = MaterialsFactory.Instance.GetNewInstantiatedMaterial(InstantiableMaterialType.ObjectWith3Colors);
        TryRefreshTimer();
    }
    public override void RefreshTheme(UITheme theme)
    {
        timerBG.material.SetColors(theme.BottomPanelTimerColors);
        timerText.color = theme.BottomPanelTimerTextColor;
    }
    #endregion

    #region UNITY BUILT IN METHODS
    
    protected override void OnEnable()
    {
        base.OnEnable();
        StartCoroutine(RefreshCor());
    }
    
    protected override void OnDisable()
    {
        base.OnDisable();
        // Needed even though coroutines stop when the GameObject deactivates. Disabling only this
        // component would otherwise leave the loop running, and the next OnEnable would start a
        // second loop.
        StopAllCoroutines();
    }
    #endregion

    #region COROUTINES
    IEnumerator RefreshCor()
    {
        while (true)
        {
            TryRefreshTimer();
            yield return new WaitForSeconds(1);
        }
    }
    #endregion

    #region PRIVATE METHODS
    private void TryRefreshTimer()
    {
        // While the manager is missing, or the bonus is inactive, the parameters keep whatever
        // values were last set.
        if (IdleCoreManager.Instance != null)
        {
            if (IdleCoreManager.Instance.UIReader.IsFortuneWheelBonusAvtive())
            {
                double timeleft = IdleCoreManager.Instance.UIReader.GetFortuneWheelBonusTimeleft();
                TimeSpan currentTimeleft = TimeSpan.FromSeconds(timeleft);
                // Hours is the hours component only (0–23), so days are dropped. For example,
                // 90000 seconds is 1 day 1 hour, which shows HOURS as "1".
                timerTextParams.SetParameterValue("HOURS", currentTimeleft.Hours.ToString());
                timerTextParams.SetParameterValue("MINUTES", currentTimeleft.Minutes.ToString());
            }
        }
    }
    #endregion
}
