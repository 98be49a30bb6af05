/*
 * A bookmark tab button whose background, icon height and interactability follow its pressed and
 * locked state. Init records the icon's resting and lowered Y positions. Both SetPressed from the
 * panel and the per-frame Update go through ButtonPressAction and ButtonReleaseAction, which apply
 * visuals only when isAlreadyPressed changes. SetLockedState makes the next Update reapply the
 * visuals anyway, and Update then clears that one-shot flag. A click asks the panel to switch only
 * when another bookmark is current.
 */
using Sirenix.OdinInspector;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace IdleSpaceUI
{
    public class BookmarkButton : BookmarkTypeDependent
    {
        [SerializeField, Required] private Image normalBG;
        [SerializeField, Required] private GameObject pressedBG;
        [SerializeField, Required] private GameObject onButtonObject;
        [SerializeField, Required] private ButtonWithPressedState button;
        [SerializeField, Required] private UIMenuButtonVisualItem visualItem;
        /// <summary>
        /// Local-space distance the icon drops when pressed; for example, a resting Y of 40 with
        /// offset 10 gives a pressed Y of 30.
        /// </summary>
        [SerializeField] private float iconOffset = 10f;

        /// <summary>
        /// Guard so press and release visuals are applied once per transition rather than every
        /// frame.
        /// </summary>
        private bool isAlreadyPressed;
        private float iconPressedPosY;
        private float iconReleasedPosY;
        private bool isLocked;
        /// <summary>
        /// Set by SetLockedState so the next Update reapplies visuals even when isAlreadyPressed
        /// already matches; Update clears it at the end of that frame.
        /// </summary>
        private bool forceRefresh;

        /// <summary>
        /// Must run before the first press, because it takes the icon's current Y as the resting
        /// position; calling it while the icon is lowered would shift both stored positions down.
        /// </summary>
        public void Init()
        {
            iconReleasedPosY = onButtonObject.transform.localPosition.y;
            iconPressedPosY = onButtonObject.transform.localPosition.y - iconOffset;
        }

        public override void SetPressed(bool isPressed)
        {
            if (isPressed)
            {
                ButtonPressAction();
            }
            else
            {
                ButtonReleaseAction();
            }
        }

        public void OnButtonClicked()
        {
            // Clicking the bookmark that is already current does nothing.
            if (DeviceData.CurrentBookmark != bookmarkType)
                panel.ToggleBookmark(bookmarkType);
        }

        public void SetLockedState(bool isLocked)
        {
            this.isLocked = isLocked;
            forceRefresh = true;
        }
        
        /// <summary>
        /// Locked takes precedence over pressed. When the button is unlocked, not pressed and its
        /// bookmark is the selected one, nothing changes, so the selected tab keeps its pressed
        /// look; with no panel the release branch never runs.
        /// </summary>
        private void Update()
        {
            if (isLocked)
            {
                LockedButtonAction();
                button.interactable = false;
            }
            else if (button.Pressed)
            {
                button.interactable = true;
                ButtonPressAction();
            }
            else if (panel != null && panel.Selected != bookmarkType)
            {
                button.interactable = true;
                ButtonReleaseAction();
            }
            
            // Cleared here so a lock change forces exactly one refresh.
            forceRefresh = false;
        }

        private void SetButtonBackgroundActive(bool isNomalActive)
        {
            normalBG.gameObject.SetActive(isNomalActive);
            pressedBG.gameObject.SetActive(!isNomalActive);
            visualItem.RefreshIconBg(isNomalActive, isLocked);
        }

        /// <summary>
        /// Shows the normal background and locked icon background, but leaves pressedBG and the
        /// icon position as they were.
        /// </summary>
        private void LockedButtonAction()
        {
            normalBG.gameObject.SetActive(true);
            visualItem.RefreshIconBg(true, true);
        }

        private void ButtonPressAction ()
        {
            if (!isAlreadyPressed || forceRefresh)
            {
                isAlreadyPressed = true;
                SetButtonBackgroundActive(false);
                if (onButtonObject != null)
                {
                    onButtonObject.transform.localPosition = onButtonObject.transform.localPosition.ChangeY(iconPressedPosY);
                }
            }
        }

        private void ButtonReleaseAction ()
        {
            if (isAlreadyPressed || forceRefresh)
            {
                isAlreadyPressed = false;
                // When the button is not interactable, only isAlreadyPressed is cleared; the
                // background and icon position stay unchanged.
                if (button.interactable)
                {
                    SetButtonBackgroundActive(true);
                    if (onButtonObject != null)
                    {
                        onButtonObject.transform.localPosition = onButtonObject.transform.localPosition.ChangeY(iconReleasedPosY);
                    }
                }
            }
        }
    }
}
