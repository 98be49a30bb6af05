/*
 * Holds references to the UI pieces the tutorial parts work with, plus a few helper queries and
 * toggles over them. The properties have internal setters, so only code in the same assembly fills
 * them in; the scroll references are plain public fields. The controller locks and unlocks tabs
 * through the SetBookmarkLockedState delegate, which is supplied from outside. Each helper reads
 * or writes these references directly, so they must be assigned before any helper is called.
 */
using System;
using IdleSpaceUI;
using UnityEngine;

namespace Tutorial
{
    public class TutorialData
    {
        public RectTransform BuildingsBG { get; internal set; }

        public RectTransform ResearchBG { get; internal set; }

        public RectTransform ShopBG { get; internal set; }

        public BookmarksPanel BookmarkPanel { get; internal set; }

        public BookmarkButton ResearchButton { get; internal set; }

        public BookmarkButton FortuneWheelButton { get; internal set; }

        public BookmarkButton BuildingsButton { get; internal set; }

        public BookmarkButton EngineersButton { get; internal set; }
        
        public BookmarkButton ShopButton { get; internal set; }
        
        /// <summary>
        /// A delegate taking a tab type and a locked flag. The controller calls it as-is, so it
        /// must be assigned before the tutorial starts.
        /// </summary>
        public Action<BookmarkType, bool> SetBookmarkLockedState { get; internal set; }

        public UIScrollRectDisabledUnityInput buildingsScrollRect;
        public UIScrollRectDisabledUnityInput researchScrollRect;
        public UIScrollRectDisabledUnityInput shopScrollRect;

        /// <summary>
        /// Only these UIScrollRectInput fields are used by the helpers below.
        /// </summary>
        public UIScrollRectInput researchScrollRectInput;
        public UIScrollRectInput buildingsScrollRectInput;
        public UIScrollRectInput shopScrollRectInput;

        public GameObject FirstBuildingButton { get; internal set; }

        public GameObject SpeedUpButton { get; internal set; }
        
        public GameObject SpeedUpButtonInPupup { get; internal set; }

        public UISpeedUpManager SpeedUpManager { get; internal set; }

        public UIUpgradeButtonController FirstResearchButton { get; internal set; }

        public GameObject SpinButton { get; internal set; }
        
        public GameObject ResetButton { get; internal set; }

        public GameObject JumpNowToNextEraButton { get; internal set; }

        public GameObject DailyGiftButton { get; internal set; }

        public GameObject MultiBuyButton { get; internal set; }

        public UINextEraVisualItem NextEraVisualItem { get; internal set; }

        public bool IsTabActive(BookmarkType panelType)
        {
            // True only when the bookmark panel's current selection equals the given type.
            return BookmarkPanel.Selected == panelType;
        }

        public bool IsAnyPopupActive()
        {
            return PopupManager.Instance.IsAnyPopUpActive;
        }

        public bool IsPointerDownInAnyScroll()
        {
            // True if any one of the three scroll inputs reports a pointer down.
            return buildingsScrollRectInput.WasPointerDown || researchScrollRectInput.WasPointerDown || shopScrollRectInput.WasPointerDown;
        }

        /// <summary>
        /// EnableScrollsInput is its counterpart; the controller calls that one when the tutorial
        /// ends or is skipped.
        /// </summary>
        public void DisableScrollsInput()
        {
            buildingsScrollRectInput.IsEnabled = false;
            researchScrollRectInput.IsEnabled = false;
            shopScrollRectInput.IsEnabled = false;
        }

        public void EnableScrollsInput()
        {
            buildingsScrollRectInput.IsEnabled = true;
            researchScrollRectInput.IsEnabled = true;
            shopScrollRectInput.IsEnabled = true;
        }
    }
}
