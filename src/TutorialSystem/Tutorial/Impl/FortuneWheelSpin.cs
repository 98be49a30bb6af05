/*
 * Introduces the fortune wheel after the delay, once no popup or scroll drag is active. Tapping
 * the indicator unlocks the FortuneWheel bookmark and highlights its button. Opening the tab leads
 * to highlighting the spin button. The spin click restores scrolling and completes the part. Each
 * stage logs its own milestone, and SkipPart only unlocks the bookmark.
 */
using System.Collections;
using UnityEngine;

namespace Tutorial
{
    public class FortuneWheelSpin : TutorialPart
    {
        [SerializeField] float delay = 5f;

        protected override void StartPart()
        {
            StartCoroutine(WaitForDelay());
        }

        protected override void SkipPart()
        {
            data.SetBookmarkLockedState(IdleSpaceUI.BookmarkType.FortuneWheel, false);
        }

        IEnumerator WaitForDelay()
        {
            while (GetSecondsFromPartStart() < delay || data.IsAnyPopupActive() || data.IsPointerDownInAnyScroll())
            {
                yield return new WaitForSeconds(1f);
            }

            TurnOnOpenFortuneWheelTabVisuals();
        }

        void TurnOnOpenFortuneWheelTabVisuals()
        {
            Singleton<TutorialOverlay>.Instance.ActivateTutorialIndicator(Display);
        }

        void Display()
        {
            data.DisableScrollsInput();
            // The bookmark is unlocked only here, at the point where the highlight points to its
            // button.
            data.SetBookmarkLockedState(IdleSpaceUI.BookmarkType.FortuneWheel, false);
            Singleton<TutorialOverlay>.Instance.ActivateTutorialForButton(data.FortuneWheelButton.gameObject, OnOpenFortuneWheelButton, TutorialStory.OpenFortuneWheelTab);
            SelbeDor.Milestones.TutorialFortuneWheelStarted.LogEvent();
        }

        private void OnOpenFortuneWheelButton()
        {
            SelbeDor.Milestones.TutorialFortuneWheelTabOpened.LogEvent();
            TurnOnSpinTutorialVisuals();
        }

        void TurnOnSpinTutorialVisuals()
        {
            // Scroll input, turned off in Display, stays off through this step until
            // OnSpinButtonClick.
            Singleton<TutorialOverlay>.Instance.ActivateTutorialForButton(data.SpinButton, OnSpinButtonClick, TutorialStory.SpinFortuneWheel);
        }

        void OnSpinButtonClick()
        {
            SelbeDor.Milestones.TutorialFortuneWheelEnded.LogEvent();
            data.EnableScrollsInput();
            OnComplete();
        }
    }
}
