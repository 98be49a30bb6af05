/*
 * Decides when the speed-up clock button shows, tracks a running speed-up bonus and logs offer
 * analytics. Its state is three timestamps: install, last collection and last display, with the
 * last two also written to DeviceData. While the popup is closed, Update offers the clock once
 * TryDisplay's gaps have passed, logs a skip when a displayed offer times out, and refreshes the
 * visuals. The popup manager receives ApplyMultiplier and SkipOffer in Init and calls them back on
 * a claim and on close.
 */
using System;
using JalvoVio;
using IdleCore;
using RV;
using Sirenix.OdinInspector;
using UnityEngine;
using Random = UnityEngine.Random;

public class UISpeedUpManager : MonoBehaviour
{
    #region VARIABLES

    [SerializeField, Required] private UISpeedUpVisualManager visualManager;
    [SerializeField, Required] private UISpeedUpPopupManager speedUpPopupManager;
    private bool isTutorialSpeedUp;
    private DateTime installTime;
    private DateTime speedUpCollectedTime;
    private DateTime speedUpDisplayedTime;
    /// <summary>
    /// Null before the first Update, so the first frame never logs a skip. Otherwise it is true
    /// when the button was showing last frame with no bonus running.
    /// </summary>
    private bool? wasDisplayedAndInactive;
    private bool isFree;

    #endregion

    #region BASE

    public void Init()
    {
        installTime = DeviceData.InstallTime;
        speedUpCollectedTime = DeviceData.SpeedUpCollectedTime;
        // Backdating the display stamp by exactly the show duration makes IsDisplayed false at
        // startup unless a bonus is running. It also makes TryDisplay wait SpeedUpPopUpFrequency
        // more minutes. Example: with duration 2 and frequency 10, the stamp starts 2 minutes old
        // and TryDisplay needs more than 12, so about 10 minutes after Init.
        speedUpDisplayedTime = LandaTia.UtcNow - TimeSpan.FromMinutes(DBs.CommonSettings.SpeedUpButtonShowDuration);
        DeviceData.SpeedUpDisplayedTime = speedUpDisplayedTime;

        visualManager.Init();
        speedUpPopupManager.Init(ApplyMultiplier, SkipOffer);
    }

    #endregion

    #region UNITY EVENTS

    private void Update()
    {
        if (!speedUpPopupManager.IsActive())
        {
            if (!IsDisplayed())
            {
                if (Tutorial.SpeedUp.IsCompleted || DeviceData.TutorialCompleted)
                {
                    TryDisplay();
                }
            }

            var isDisplayed = IsDisplayed();
            // A button that was showing without a bonus and has now vanished without a claim timed
            // out, which counts as a skipped clock.
            if (wasDisplayedAndInactive == true && !isDisplayed)
            {
                OnSkippedAnalitics();
            }

            visualManager.RefreshVisuals(isDisplayed || isTutorialSpeedUp, IsSpeedUpActive(), GetSpeedUpProgress());

            wasDisplayedAndInactive = isDisplayed && !IsSpeedUpActive();
        }
    }

    private void OnSkippedAnalitics()
    {
        if (isFree)
        {
            SelbeDor.Offers.SpeedupOffer.Skipped.LogEvent();
            SelbeDor.Speedup.SpeedupFree.SkippedClock.LogEvent();
        }
        else
        {
            SelbeDor.Offers.SpeedupOffer.Skipped.LogEvent();
            SelbeDor.Speedup.SpeedupVideo.SkippedClock.LogEvent();
        }
    }

    #endregion

    #region CALLBACK

    public void OnSpeedUpButton()
    {
        if(!isTutorialSpeedUp)
        {
            SelbeDor.Milestones.SpeedUpClickedByUser.LogEvent();
        }

        if (!IsSpeedUpActive())
        {
            // The popup is free before the second world has been seen or during the tutorial;
            // otherwise it is the video variant.
            PopupManager.Instance.TryDisplaySpeedUpPopUp(!Singleton<IdleCoreManager>.Instance.UIReader.WasSecondWorldSeen() || isTutorialSpeedUp,
                                                        GetMultiplier(), GetSpeedUpBonusTimeInSeconds(), isTutorialSpeedUp);
        }
    }

    #endregion

    #region PUBLIC

    public GameObject GetObjectForTutorial()
    {
        return visualManager.GetObjectForTutorial();
    }

    public GameObject GetClaimForFreeButton()
    {
        return speedUpPopupManager.GetClaimForFreeButton();
    }

    public void ShowFromTutorial()
    {
        Show(!Singleton<IdleCoreManager>.Instance.UIReader.WasSecondWorldSeen() || isTutorialSpeedUp);
        visualManager.RefreshVisuals(IsDisplayed(), IsSpeedUpActive(), GetSpeedUpProgress());
    }

    #endregion

    #region PRIVATE

    private void Show(bool isFree)
    {
        this.isFree = isFree;

        DeviceData.SpeedUpDisplayedTime = LandaTia.UtcNow;
        speedUpDisplayedTime = DeviceData.SpeedUpDisplayedTime;

        if(isFree)
        {
            SelbeDor.Offers.SpeedupOffer.Displayed.LogEvent();
            SelbeDor.Speedup.SpeedupFree.DisplayedClock.LogEvent();
        }
        else
        {
            SelbeDor.Offers.SpeedupOffer.Displayed.LogEvent();
            SelbeDor.Speedup.SpeedupVideo.DisplayedClock.LogEvent();
        }
    }

    private void ApplyMultiplier()
    {
        DeviceData.SpeedUpCollectedTime = LandaTia.UtcNow;
        speedUpCollectedTime = DeviceData.SpeedUpCollectedTime;

        Singleton<IdleCoreManager>.Instance.UIWriter.SetSpeedUpBonusTimeLeft(GetSpeedUpBonusTimeInSeconds());
        CoreEventsUnityImpl.OnTotalIncomesChangedAction.Invoke();
    }

    private void SkipOffer()
    {
        // Clearing this stops the next Update from also logging a skipped clock, since the popup
        // has already logged its own outcome.
        wasDisplayedAndInactive = false;

        // Uses the same backdating as Init and hides the button at once, unless a bonus was just
        // collected, in which case IsDisplayed follows the collection time.
        DeviceData.SpeedUpDisplayedTime = LandaTia.UtcNow - TimeSpan.FromMinutes(DBs.CommonSettings.SpeedUpButtonShowDuration);
        speedUpDisplayedTime = DeviceData.SpeedUpDisplayedTime;
        visualManager.RefreshVisuals(false, false, GetSpeedUpProgress());
    }

    private int GetMultiplier()
    {
        return DBs.CommonSettings.SpeedUpMultiplier;
    }

    /// <summary>
    /// Example: with a 30-minute bonus collected 12 minutes ago, progress is 0.4 and the bonus is
    /// active; at 30 minutes or more it reaches 1 and is inactive.
    /// </summary>
    private bool IsSpeedUpActive()
    {
        var progress = GetSpeedUpProgress();

        return progress >= 0 && progress < 1;
    }

    /// <summary>
    /// Goes by whichever event is more recent. After a collection the button stays up for the bonus
    /// time; after a display it stays up for SpeedUpButtonShowDuration minutes.
    /// </summary>
    private bool IsDisplayed()
    {
        if (GetTimeFromCollected() < GetTimeFromDisplayed())
        {
            return GetTimeFromCollected() < GetSpeedUpBonusTimeInMinutes();
        }
        else
        {
            return GetTimeFromDisplayed() < DBs.CommonSettings.SpeedUpButtonShowDuration;
        }
    }

    public void TurnOnTutorialMode()
    {
        isTutorialSpeedUp = true;
    }

    public void TurnOffTutorialMode()
    {
        isTutorialSpeedUp = false;
    }

    private float GetSpeedUpProgress()
    {
        return GetTimeFromCollected() / GetSpeedUpBonusTimeInMinutes();
    }

    private float GetTimeFromCollected()
    {
        return (float)(LandaTia.UtcNow - speedUpCollectedTime).TotalMinutes;
    }

    private float GetTimeFromDisplayed()
    {
        return (float)(LandaTia.UtcNow - speedUpDisplayedTime).TotalMinutes;
    }

    private float GetTimeFromInstall()
    {
        return (float)(LandaTia.UtcNow - installTime).TotalMinutes;
    }

    private void TryDisplay()
    {
        // All three gaps must hold. The last collection must be older than the bonus plus the
        // frequency, the last display older than the show duration plus the frequency, and install
        // older than SpeedUpPopUpTimeAfterInstall.
        if ( GetTimeFromCollected() > DBs.CommonSettings.SpeedUpPopUpFrequency + DBs.CommonSettings.SpeedUpBonusTime
             && GetTimeFromDisplayed() > (DBs.CommonSettings.SpeedUpButtonShowDuration + DBs.CommonSettings.SpeedUpPopUpFrequency)
             && GetTimeFromInstall() > DBs.CommonSettings.SpeedUpPopUpTimeAfterInstall )
        {
            Show(!Singleton<IdleCoreManager>.Instance.UIReader.WasSecondWorldSeen() || isTutorialSpeedUp);
        }
    }

    private float GetSpeedUpBonusTimeInMinutes()
    {
        return (float)DBs.CommonSettings.SpeedUpBonusTime;
    }

    private int GetSpeedUpBonusTimeInSeconds()
    {
        return Mathf.RoundToInt(GetSpeedUpBonusTimeInMinutes() * 60);
    }

    #endregion

    #region DEBUG

    [Button("DISPLAY SPEEDUP CLOCK")]
    private void DisplaySpeedup_DEBUG()
    {
        // Integer Random.Range excludes the upper bound, so this is 0 or 1 and picks video or free
        // with equal odds.
        var freeOrNot = Random.Range(0, 2);

        Show(freeOrNot == 0 ? false : true);
        visualManager.RefreshVisuals(true, IsSpeedUpActive(), GetSpeedUpProgress());
        wasDisplayedAndInactive = !IsSpeedUpActive();
    }

    [Button("HIDE DISPLAY CLOCK (DOESNT WORK WHEN SPEEDUP IS COLLECTED)")]
    private void HideSpeedup_DEBUG()
    {
        if (IsDisplayed())
        {
            // Only the field moves, not DeviceData. If the last collection is newer than the
            // display, IsDisplayed goes by collection time, so this shift has no effect.
            speedUpDisplayedTime = speedUpDisplayedTime - TimeSpan.FromMinutes(DBs.CommonSettings.SpeedUpButtonShowDuration);
        }
    }

    #endregion
}
