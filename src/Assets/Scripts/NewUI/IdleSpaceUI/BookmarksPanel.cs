/*
 * Switches between bookmark tabs and their screens. Init collects the BookmarkButton and
 * BookmarkScreen components under the two holders, keyed by BookmarkType. It then gives the
 * tutorial data a lock callback and button references, and selects the bookmark stored in
 * DeviceData. ToggleBookmark deactivates the previous entry, activates the new one, stores it and
 * forces a canvas update. World reset and cloud load events, subscribed in Awake and removed in
 * OnDestroy, reselect the default bookmark or resync scene elements. Init must run before
 * ToggleBookmark or lock calls, because they read the dictionaries it creates.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using Tutorial;
using UnityEngine;

namespace IdleSpaceUI
{
    public class BookmarksPanel : MonoBehaviour
    {
        [Required, SerializeField] private GameObject buttonsHolder;
        [Required, SerializeField] private GameObject screensHolder;
        private Dictionary<BookmarkType, BookmarkButton> buttons;
        private Dictionary<BookmarkType, BookmarkScreen> screens;
        /// <summary>
        /// Starts as Buildings, so the first SelectBookmark deactivates Buildings before activating
        /// the target.
        /// </summary>
        private BookmarkType selected = BookmarkType.Buildings;

        public BookmarkType Selected => selected;
        
        public struct BookmarkLockedState
        {
            public BookmarkType bookmark;
            public bool isLocked;
        }
        
        public void ToggleBookmark(BookmarkType toToggle)
        {
            CheckFirstTimeSelect(toToggle);

            SelectBookmark(toToggle);
            DeviceData.CurrentBookmark = toToggle;
            
            // Forces canvas layout so the newly activated screen is laid out within the same
            // frame.
            Canvas.ForceUpdateCanvases();
        }

        public void Init(TutorialData tutorialData)
        {
            buttons = new Dictionary<BookmarkType, BookmarkButton>();
            screens = new Dictionary<BookmarkType, BookmarkScreen>();
            
            InitScreensAndButtons();
            
            // Each of these five indexers throws KeyNotFoundException if buttonsHolder has no
            // button of that type.
            tutorialData.SetBookmarkLockedState = SetBookmarkLockedState;
            tutorialData.ResearchButton = buttons[BookmarkType.Upgrades];
            tutorialData.FortuneWheelButton = buttons[BookmarkType.FortuneWheel];
            tutorialData.BuildingsButton = buttons[BookmarkType.Buildings];
            tutorialData.EngineersButton = buttons[BookmarkType.Engineers];
            tutorialData.ShopButton = buttons[BookmarkType.Shop];
            
            tutorialData.BookmarkPanel = this;
            // Restores the last bookmark saved in DeviceData; scene planes are active only when
            // Buildings ends up selected.
            ToggleBookmark(DeviceData.CurrentBookmark);
            Singleton<ScreenElementsController>.Instance.SetPlanesActive(selected == BookmarkType.Buildings);
        }

        public void SetBookmarkLockedState(BookmarkType bookmark, bool isLocked)
        {
            // Throws if no button was registered for that bookmark type.
            buttons[bookmark].SetLockedState(isLocked);
        }

        private void Awake()
        {
            IdleCore.CoreEventsUnityImpl.OnWorldResetAction += OnWorldReset;
            PlayerDataCloudBridge.OnCloudLoaded += OnCloudLoaded;
        }
        
        private void OnDestroy()
        {
            IdleCore.CoreEventsUnityImpl.OnWorldResetAction -= OnWorldReset;
            PlayerDataCloudBridge.OnCloudLoaded -= OnCloudLoaded;
        }

        private void OnCloudLoaded()
        {
            Singleton<ScreenElementsController>.Instance.SetPlanesActive(selected == BookmarkType.Buildings);
            Singleton<ScreenElementsController>.Instance.SetUpgradesActive(selected == BookmarkType.Upgrades);
        }

        private void SelectBookmark(BookmarkType toSelect)
        {
            // Deactivate first, then activate: if toSelect equals selected, it is hidden and then
            // shown again, and ends up active.
            SetBookmarkActive(selected, false);
            SetBookmarkActive(toSelect, true);

            selected = toSelect;
        }
        
        private void CheckFirstTimeSelect(BookmarkType toSelect)
        {
            switch (toSelect)
            {
                case BookmarkType.Buildings: return;
                case BookmarkType.Upgrades: break;
                case BookmarkType.Shop: break;
                case BookmarkType.FortuneWheel: break;
                case BookmarkType.Engineers: break;
            }
        }
        
        private void SetBookmarkActive(BookmarkType type, bool value)
        {
            // Types with no button or no screen are skipped silently.
            if(buttons.ContainsKey(type))
                buttons[type].SetPressed(value);
            if(screens.ContainsKey(type))
                screens[type].SetPressed(value);
        }
        
        private void InitScreensAndButtons()
        {
            // includeInactive is true, so tabs and screens that start hidden are still found.
            BookmarkButton[] buttonsArr = buttonsHolder.GetComponentsInChildren<BookmarkButton>(true);
            BookmarkScreen[] screensArr = screensHolder.GetComponentsInChildren<BookmarkScreen>(true);

            foreach(BookmarkScreen screen in screensArr)
            {
                // Add throws ArgumentException if two screens share a BookmarkType; the same holds
                // for buttons below.
                screens.Add(screen.BookmarkType, screen);
                screen.Init(this);
                // Hides each screen at start; the buttons dictionary is still empty here, so only
                // screens are affected.
                SetBookmarkActive(screen.BookmarkType, false);
            }

            foreach (BookmarkButton button in buttonsArr)
            {
                InitButton(button);
                buttons.Add(button.BookmarkType, button);
            }
        }

        private void InitButton(BookmarkButton button)
        {
            button.Init(this);
            // Both overloads are needed: the first links the panel and the second records the icon
            // positions.
            button.Init();
        }
        
        private void OnWorldReset(IdleCore.Cash engineersGained)
        {
            // A world reset returns to the configured default bookmark; the engineersGained value
            // is not used.
            ToggleBookmark(DBs.CommonSettings.DefaultBookmark);
        }
    }
}
