/*
 * Sets up the UI managers and keeps registered refreshable UI items themed for the world currently
 * shown. Init prepares the popup, screen, bookmark and speed-up managers, publishes itself through
 * a static field and subscribes RefreshTheme to UI-refresh and cloud-load events. Each of those
 * events reapplies the current world's theme to every registered item. OnDestroy removes both
 * subscriptions.
 */
using System.Collections.Generic;
using System.Linq;
using JalvoVio;
using IdleCore;
using IdleSpaceUI;
using Sirenix.OdinInspector;
using Tutorial;
using UnityEngine;

public class UIManager : MonoBehaviour, RefreshableItemsManager
{
    [SerializeField, Required] private UIScreensManager screensVisualManager;
    [SerializeField, Required] private BookmarksPanel bookmarksPanel;
    [SerializeField, Required] private PopupManager popupManager;
    [SerializeField, Required] private UISpeedUpManager speedUpManager;

    private List<UIRefreshableItem> refreshableItems = new List<UIRefreshableItem>();
    /// <summary>
    /// This list never shrinks, so an item that unregisters and later registers again skips
    /// InitialSetup but is still added back to refreshableItems.
    /// </summary>
    private List<UIRefreshableItem> initializedRefreshableItems = new List<UIRefreshableItem>();

    public static RefreshableItemsManager RefreshableItemsManager;

    public void Init(TutorialData tutorialData)
    {
        popupManager.Init();

        // The static reference is set before the screens and bookmarks are initialised, so any
        // item registering during those calls finds a manager.
        RefreshableItemsManager = this;
        RegisterDelegates();
        screensVisualManager.Init(tutorialData);
        bookmarksPanel.Init(tutorialData);
        speedUpManager.Init();
        tutorialData.SpeedUpButton = speedUpManager.GetObjectForTutorial();
        tutorialData.SpeedUpButtonInPupup = speedUpManager.GetClaimForFreeButton();
        tutorialData.SpeedUpManager = speedUpManager;
    }

    private void OnDestroy()
    {
        UnregisterDelegates();
    }

    private static int GetCurrentWorldID()
    {
        var isDebugWorldDisp = PlatformRecognition.IsEditor && PlatformRecognition.IsPlaying &&
                               DebugDisplayWorldInGame.useDebugDisplayedWorldInGame;
        var debugWorld = DebugDisplayWorldInGame.debugDisplayWorldID;

        // The debug world ID replaces the player's world ID only in the editor, while playing,
        // with the debug flag on.
        return isDebugWorldDisp ? debugWorld : CachedPlayerData.WorldID;
    }

    private static UITheme GetUITheme(int worldID)
    {
        // Find returns null when no theme has this world ID, and that null is passed on to the
        // items.
        return DBs.UIThemeDB.Themes.Find(x => x.WorldID == worldID);
    }

    private static UITheme GetCurrentTheme()
    {
        var worldID = GetCurrentWorldID();

        return GetUITheme(worldID);
    }

    private void RefreshTheme()
    {
        var currentTheme = GetCurrentTheme();
        RefreshThemeInRefreshableItems(currentTheme, refreshableItems);
    }

    private static void RefreshThemeInRefreshableItems(UITheme theme, List<UIRefreshableItem> items)
    {
        foreach (var item in items)
        {
            item.RefreshThemeMain(theme);
        }
    }

    private void RegisterDelegates()
    {
        CoreEventsUnityImpl.OnUIRefreshAction += RefreshTheme;
        PlayerDataCloudBridge.OnCloudLoaded += RefreshTheme;
    }

    private void UnregisterDelegates()
    {
        CoreEventsUnityImpl.OnUIRefreshAction -= RefreshTheme;
        PlayerDataCloudBridge.OnCloudLoaded -= RefreshTheme;
    }

    void RefreshableItemsManager.RegisterRefreshableItem(UIRefreshableItem item)
    {
        if (!initializedRefreshableItems.Contains(item))
        {
            item.InitialSetup();
            initializedRefreshableItems.Add(item);
        }

        if (!refreshableItems.Contains(item))
        {
            refreshableItems.Add(item);
        }

        // The theme is applied on every registration, including repeated ones, so an item is up to
        // date even if it missed earlier refresh events.
        item.RefreshThemeMain(GetCurrentTheme());
    }

    void RefreshableItemsManager.UnregisterRefreshableItem(UIRefreshableItem item)
    {
        if (refreshableItems.Contains(item))
        {
            refreshableItems.Remove(item);
        }
    }
}
