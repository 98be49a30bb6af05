/*
 * Drives the fortune wheel screen, whose spins grant an income multiplier for a bonus time kept in
 * IdleCore. The very first spin on a device is free; later spins, respins and added hours each
 * need a fully watched rewarded video. Update polls the time left every frame to swap the spin and
 * respin views and redraw the progress bars and timer. A first spin adds hoursBonus to the time
 * left, capped at maxHours. A respin only tops the time left up to hoursBonus.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using SelbeDor;

public class UIFortuneWheelScreenManager : MonoBehaviour
{
    [SerializeField, Required]
    private GameObject holder;
    [SerializeField, Required]
    private GameObject spinHolder;
    [SerializeField, Required]
    private GameObject respinHolder;
    [SerializeField, Required]
    private UIOrange3DButtonVisuals respin3DButtonVisuals;
    [SerializeField, Required]
    private UIOrange3DButtonVisuals addHours3DButtonVisuals;
    [SerializeField, Required]
    private GameObject shiningEffect;

    [Header("References")]
    [SerializeField, Required]
    private UIFortuneWheelScreenVisuals visuals;
    [SerializeField, Required] 
    private FortuneWheelController fortuneWheelController;

    /// <summary>
    /// Both values are read from the settings database on every access, not cached.
    /// </summary>
    private int hoursBonus => DBs.CommonSettings.FortuneWheelBonusTimeHours;
    private int maxHours => DBs.CommonSettings.FortuneWheelMaxHours;

    public void Init(Tutorial.TutorialData tutorialData)
    {
        visuals.Init(hoursBonus, tutorialData);
        respin3DButtonVisuals.Init(AreRespingAndAddHoursButtonReady);
        addHours3DButtonVisuals.Init(AreRespingAndAddHoursButtonReady);
        fortuneWheelController.Init();
        RefreshVisuals();

        RefreshSpinButtonVariant();
    }

    public void OnSpinButton()
    {
        // HasEverUsedFortuneWheel turns true only in ExtendFortuneWheelTimeLeft, after a first
        // spin ends or hours are added, so an unfinished first spin stays free.
        if (DeviceData.HasEverUsedFortuneWheel)
        {
            if (Singleton<JalvoVio.AdAdapter>.Instance.IsRewardedVideoReady())
            {
                Singleton<JalvoVio.AdAdapter>.Instance.ShowRewardedVideo(OnFirstSpinVideoWatched);
            }
        }
        else
        {
            FirstSpinTheWheel();
        }
    }

    public void OnRespinButton()
    {
        if (Singleton<JalvoVio.AdAdapter>.Instance.IsRewardedVideoReady())
        {
            Singleton<JalvoVio.AdAdapter>.Instance.ShowRewardedVideo(OnRespinVideoWatched);
        }
    }

    public void OnAddHoursButton()
    {
        if (Singleton<JalvoVio.AdAdapter>.Instance.IsRewardedVideoReady())
        {
            Singleton<JalvoVio.AdAdapter>.Instance.ShowRewardedVideo(OnAddHoursVideoWatched);
        }
    }

    private void Update()
    {
        if (holder.activeInHierarchy)
        {
            // Any positive time left switches to the respin view, so the views follow the timer as
            // it expires.
            RefreshVisuals();
        }

        // Runs even while the holder is hidden; the effect shows only once no bonus time is left.
        RefreshShiningEffect();
    }

    private void RefreshVisuals()
    {
        TimeSpan timeLeft = GetTimeLeft();
        // TotalHours is fractional, so even a few seconds left counts as active.
        bool shouldBeRespinActive = timeLeft.TotalHours > 0;

        spinHolder.SetActive(!shouldBeRespinActive);
        respinHolder.SetActive(shouldBeRespinActive);

        if (shouldBeRespinActive)
        {
            visuals.SetProgressBars(timeLeft, hoursBonus, maxHours);
            visuals.RefreshTimerText(timeLeft);
        }
    }

    private void RefreshShiningEffect()
    {
        shiningEffect.SetActive(GetTimeLeft().TotalSeconds <= 0);
    }

    private bool AreRespingAndAddHoursButtonReady()
    {
        return Singleton<JalvoVio.AdAdapter>.Instance.IsRewardedVideoReady();
    }

    private TimeSpan GetTimeLeft()
    {
        return TimeSpan.FromSeconds(Singleton<IdleCoreManager>.Instance.UIReader.GetFortuneWheelBonusTimeleft());
    }

    private void RefreshSpinButtonVariant()
    {
        visuals.RefreshSpinButtonVariant(DeviceData.HasEverUsedFortuneWheel);
    }

    private double GetTimeLeftForFirstSpin()
    {
        return TimeSpan.FromHours(hoursBonus).TotalSeconds;
    }

    private void OnFirstSpinVideoWatched(bool success)
    {
        if (success)
        {
            Milestones.FortuneWheelSpin.LogEvent();
            Offers.FortuneWheelSpin.Collected.LogEvent();
            FirstSpinTheWheel();
        }
    }

    private void OnRespinVideoWatched(bool success)
    {
        if (success)
        {
            Milestones.FortuneWheelRespin.LogEvent();
            Offers.FortuneWheelRespin.Collected.LogEvent();
            RespinTheWheel();
        }
    }

    private void OnAddHoursVideoWatched(bool success)
    {
        if (success)
        {
            Milestones.FortuneWheelAddHours.LogEvent();
            Offers.FortuneWheelAddHours.Collected.LogEvent();
            ExtendFortuneWheelTimeLeft();
        }
    }

    private void OnFirstSpinEnded(int multiplier)
    {
        ExtendFortuneWheelTimeLeft();
        ApplyMultiplier(multiplier);
    }

    private void OnRespinEnded(int multiplier)
    {
        ApplyMultiplier(multiplier);

        // The time is raised to hoursBonus but never extended past it, e.g. with hoursBonus 4, 1h
        // left becomes 4h and 6h left stays 6h.
        if (GetTimeLeft().TotalSeconds < TimeSpan.FromHours(hoursBonus).TotalSeconds)
        {
            Singleton<IdleCoreManager>.Instance.UIWriter.SetFortuneWheelBonusTimeLeft(TimeSpan.FromHours(hoursBonus).TotalSeconds);
        }
    }

    private void ApplyMultiplier(int multiplier)
    {
        Singleton<IdleCoreManager>.Instance.UIWriter.SetFortuneWheelMultiplier(multiplier);
        // Notifies listeners that total incomes changed so they pick up the new multiplier.
        IdleCore.CoreEventsUnityImpl.OnTotalIncomesChangedAction.Invoke();
    }

    private void FirstSpinTheWheel()
    {
        fortuneWheelController.SpinTheWheel(OnFirstSpinEnded);
    }

    private void RespinTheWheel()
    {
        fortuneWheelController.SpinTheWheel(OnRespinEnded);
    }

    private void ExtendFortuneWheelTimeLeft()
    {
        double currentTimeLeftProgress = GetTimeLeft().TotalSeconds;

        // A negative time left is treated as zero, so an expired bonus restarts from nothing.
        if (currentTimeLeftProgress < 0)
        {
            currentTimeLeftProgress = 0;
        }

        TimeSpan timeLeftForFirstSpin = TimeSpan.FromSeconds(currentTimeLeftProgress);
        timeLeftForFirstSpin = timeLeftForFirstSpin.Add(TimeSpan.FromHours(hoursBonus));

        // With hoursBonus 4 and maxHours 12, 10h left becomes 14h, then is capped to 12h.
        if (timeLeftForFirstSpin.TotalHours > maxHours)
        {
            timeLeftForFirstSpin = TimeSpan.FromHours(maxHours);
        }

        Singleton<IdleCoreManager>.Instance.UIWriter.SetFortuneWheelBonusTimeLeft(timeLeftForFirstSpin.TotalSeconds);
        // Marks the device as a wheel user, so later spins need a video and the spin button
        // switches variant.
        DeviceData.HasEverUsedFortuneWheel = true;
        RefreshSpinButtonVariant();
    }
}
