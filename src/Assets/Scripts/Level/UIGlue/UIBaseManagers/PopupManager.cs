/*
 * Controls which game popup is on screen, using one shared IsAnyPopUpActive flag so that most
 * popups open only while no other popup is showing. Init must run first: it sets the static
 * Instance, initialises several sub-managers and subscribes to core events for the comeback and
 * reset-offer popups, and OnDestroy removes those subscriptions. Each TryDisplay method opens its
 * popup, sets the flag and raises OnPopupOpened. Closing goes through the IsAnyPopUpActive setter,
 * which raises OnPopupClosed.
 */
using System;
using IdleCore;
using Sirenix.OdinInspector;
using UnityEngine;

public class PopupManager : MonoBehaviour
{
    [SerializeField][Required] GameObject storyNoteInfoPopup;
    [SerializeField][Required] GameObject comebackPopup;
    [SerializeField][Required] GameObject comingSoonPopup;
    [SerializeField][Required] UIResetPopupManager resetPopupManager;
    [SerializeField][Required] GameObject loadingPopup;
    [SerializeField][Required] GameObject shopAndInappPopup;
    [SerializeField][Required] UISettingsScreenManager settingsScreenManager;
    [SerializeField][Required] UISpeedUpPopupManager speedUpPopupManager;
    [SerializeField][Required] UIResetOfferPopupManager resetOfferPopupManager;
    [SerializeField][Required] UIEulaPopupManager eulaPopupManager;
    [SerializeField][Required] UIWithdrawConsentPopupManager withdrawConsentPopupManager;
    [SerializeField][Required] UIRateUsPopupManager rateUsPopupManager;
    [SerializeField][Required] UIQuitPopupManager quitPopupManager;

    /// <summary>
    /// Instance is assigned in Init, not on load, so it stays null until Init has run.
    /// </summary>
    public static PopupManager Instance;
    private bool isAnyPopUpActive = false;
    public bool IsAnyPopUpActive
    {
        get => isAnyPopUpActive;
        // OnPopupClosed fires only on a true-to-false change, so setting false twice, or false
        // while nothing is open, raises no event.
        set
        {
            if (isAnyPopUpActive == true && value == false)
                OnPopupClosed.Invoke();

            isAnyPopUpActive = value;
        }
    }

    /// <summary>
    /// Both actions start as empty lambdas, so Invoke works even when nothing has subscribed.
    /// </summary>
    public static Action OnPopupOpened = () => { };
    public static Action OnPopupClosed = () => { };

    public void Init()
    {
        Instance = this;
        resetPopupManager.Init();
        resetOfferPopupManager.Init();
        rateUsPopupManager.Init();
        withdrawConsentPopupManager.Init();
        // These handlers let core game events open popups without calling this manager directly;
        // OnDestroy removes them again.
        CoreEventsUnityImpl.OnComebackPopUpDisplayedAction += TryDisplayComebackPopUp;
        CoreEventsUnityImpl.OnWorldResetAction += TryDisplayResetOfferPopup;
    }

    public void TryDisplayComebackPopUp(double income, double time)
    {
        // The comeback popup is also held back while the tutorial overlay is enabled, so it never
        // covers the tutorial.
        if (isAnyPopUpActive == false && TutorialOverlay.Instance.IsEnable == false)
        {
            int currentWorldID = CachedPlayerData.WorldID;
            UIComebackPopupVisualController comebackPopupVisual = comebackPopup.GetComponent<UIComebackPopupVisualController>();
            comebackPopupVisual.gameObject.SetActive(true);
            IsAnyPopUpActive = true;
            UITheme theme = DBs.UIThemeDB.Themes.Find(x => x.WorldID == currentWorldID);
            comebackPopupVisual.Init(income, time);
            OnPopupOpened.Invoke();
        }
    }

    public void TryDisplayShopAndInappPopUp(string titleTerm, string text1Term, string text2Term)
    {
        if (IsAnyPopUpActive == false)
        {
            shopAndInappPopup.SetActive(true);
            shopAndInappPopup.GetComponent<UIShopAndInAppPopupVisualController>().Init(titleTerm, text1Term, text2Term);
            IsAnyPopUpActive = true;
            OnPopupOpened.Invoke();
        }
    }

    public void TryCloseShopAndInappPopUp()
    {
        // Checking activeInHierarchy makes a close call on a hidden popup do nothing, so it cannot
        // clear the flag that another popup set.
        if (shopAndInappPopup.activeInHierarchy == true)
        {
            shopAndInappPopup.SetActive(false);
            IsAnyPopUpActive = false;
        }
    }

    public void TryDisplayLoadingPopUp()
    {
        if (IsAnyPopUpActive == false)
        {
            loadingPopup.SetActive(true);
            IsAnyPopUpActive = true;
            OnPopupOpened.Invoke();
        }
    }

    public void TryCloseLoadingPopUp()
    {
        if (loadingPopup.activeInHierarchy == true)
        {
            loadingPopup.SetActive(false);
            IsAnyPopUpActive = false;
        }
    }

    public void TryDisplaySettingsPopUp()
    {
        if (IsAnyPopUpActive == false)
        {
            settingsScreenManager.Show();
            IsAnyPopUpActive = true;
            OnPopupOpened.Invoke();
        }
    }

    /// <summary>
    /// isTutorialSpeedup defaults to false and is passed straight to the speed-up popup manager
    /// along with the other arguments.
    /// </summary>
    public void TryDisplaySpeedUpPopUp(bool isFree, int multiplier, int seconds, bool isTutorialSpeedup = false)
    {
        if (IsAnyPopUpActive == false)
        {
            speedUpPopupManager.Show(isFree, multiplier, seconds, isTutorialSpeedup);
            IsAnyPopUpActive = true;
            OnPopupOpened.Invoke();
        }
    }

    public void TryDisplayGameStoryPopUp(int buildingID, Action onInfoPopupClosedAction = null)
    {
        if (IsAnyPopUpActive == false)
        {
            // Records in the cloud-saved variables that a story note has been seen, the first time
            // one opens.
            if (StoredData.CloudData.CommonVariables.WasAnyPlaneNoteEverSeen == false) StoredData.CloudData.CommonVariables.WasAnyPlaneNoteEverSeen = true;
            UIStoryNoteInfoPopupVisualController popup = storyNoteInfoPopup.GetComponent<UIStoryNoteInfoPopupVisualController>();
            popup.gameObject.SetActive(true);
            IsAnyPopUpActive = true;
            var theme = DBs.UIThemeDB.Themes.Find(x => x.WorldID == CachedPlayerData.WorldID);
            // The optional callback goes to the popup itself, which decides when to invoke it.
            popup.Init(buildingID, onInfoPopupClosedAction);
            OnPopupOpened.Invoke();
        }
    }
    
    public void TryDisplayComingSoonPopup(string title)
    {
        if (IsAnyPopUpActive == false)
        {
            var popup = comingSoonPopup.GetComponent<UIComingSoonPopup>();
            popup.gameObject.SetActive(true);
            IsAnyPopUpActive = true;
            popup.Init(title);
            OnPopupOpened.Invoke();
        }
    }

    public void TryDisplayResetOfferPopup(Cash engineersGained)
    {
        if (IsAnyPopUpActive == false)
        {
            // Here the flag is set and OnPopupOpened raised before Show is called, the reverse of
            // the order used by the other popups.
            IsAnyPopUpActive = true;
            OnPopupOpened.Invoke();
            resetOfferPopupManager.Show(engineersGained);
        }
    }

    public void TryDisplayEulaPopup()
    {
        if (IsAnyPopUpActive == false)
        {
            // The EULA popup is initialised again every time, right before it is shown.
            eulaPopupManager.Init();
            eulaPopupManager.Show();
            IsAnyPopUpActive = true;
            OnPopupOpened.Invoke();
        }
    }

    public void TryDisplayWithdrawConsentPopup()
    {
        // Withdraw-consent and reset popups are shown without reading or setting IsAnyPopUpActive
        // and without raising OnPopupOpened.
        withdrawConsentPopupManager.Show();
    }

    public void TryDisplayResetPopup()
    {
        resetPopupManager.Show();
    }

    public void TryDisplayRateUsPopup()
    {
        // The rate-us popup opens without checking the flag, then sets it and raises
        // OnPopupOpened.
        rateUsPopupManager.Show();
        IsAnyPopUpActive = true;
        OnPopupOpened.Invoke();
    }

    public void TryDisplayQuitPopup()
    {
        if (IsAnyPopUpActive == false)
        {
            quitPopupManager.Show();
            IsAnyPopUpActive = true;
            OnPopupOpened.Invoke();
        }
    }

    private void OnDestroy()
    {
        CoreEventsUnityImpl.OnComebackPopUpDisplayedAction -= TryDisplayComebackPopUp;
        CoreEventsUnityImpl.OnWorldResetAction -= TryDisplayResetOfferPopup;
    }

    #region DEBUG
    /// <summary>
    /// Odin's Button attribute shows these methods as inspector buttons, and each one calls a
    /// TryDisplay method with fixed sample values, so the usual flag check still applies.
    /// </summary>
    [Button]
    void StoryNoteInfoPopup_DEBUG()
    {
        TryDisplayGameStoryPopUp(0);
    }

    [Button]
    void ComebackPopup_DEBUG()
    {
        TryDisplayComebackPopUp(99999, 12345);
    }

    [Button]
    void SpeedupPopup_DEBUG()
    {
        TryDisplaySpeedUpPopUp(false, 10, 60);
    }

    [Button]
    void ResetOfferPopup_DEBUG()
    {
        TryDisplayResetOfferPopup(new Cash(999999));
    }

    [Button]
    void EulaPopup_DEBUG()
    {
        TryDisplayEulaPopup();
    }

    [Button]
    void WithdrawConsentPopup_DEBUG()
    {
        TryDisplayWithdrawConsentPopup();
    }

    [Button]
    void RateUsPopupAndroid_DEBUG()
    {
        TryDisplayRateUsPopup();
    }

    [Button]
    void QuitPopup_DEBUG()
    {
        TryDisplayQuitPopup();
    }
    #endregion
}
