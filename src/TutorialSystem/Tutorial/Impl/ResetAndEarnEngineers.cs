/*
 * Explains the reset screen once a reset would give at least the required engineer count and the
 * delay has passed with no popup or scroll drag. Tapping the indicator unlocks the Engineers
 * bookmark and highlights its button. Opening the tab shows the reset description with no button
 * highlighted. Its OK restores scrolling and completes the part. SkipPart only unlocks the
 * bookmark.
 */
using System.Collections;
using UnityEngine;

namespace Tutorial
{
    public class ResetAndEarnEngineers : TutorialPart
	{
		[SerializeField] float delay = 5f;

        protected override void StartPart()
        {
			StartCoroutine(WaitForDelay());
        }

        protected override void SkipPart()
        {
			data.SetBookmarkLockedState(IdleSpaceUI.BookmarkType.Engineers, false);
		}

        IEnumerator WaitForDelay()
        {
            // The engineer count is read again every second. The hint appears at the first tick
            // where the count meets the threshold and the time, popup and drag conditions also
            // hold.
            while (Singleton<IdleCoreManager>.Instance.UIReader.GetEngineersCountAfterReset() < RV.RV.EngineersCountForTutorialStep || GetSecondsFromPartStart() < delay || data.IsAnyPopupActive() || data.IsPointerDownInAnyScroll())
            {
                yield return new WaitForSeconds(1f);
            }

            TurnOnOpenEngineersTabVisuals();
        }

        void TurnOnOpenEngineersTabVisuals()
        {
            Singleton<TutorialOverlay>.Instance.ActivateTutorialIndicator(Display);
        }

        private void Display()
        {
            data.SetBookmarkLockedState(IdleSpaceUI.BookmarkType.Engineers, false);
            data.DisableScrollsInput();
            // Scroll input turned off just before this stays off until OnOKClick.
            Singleton<TutorialOverlay>.Instance.ActivateTutorialForButton(data.EngineersButton.gameObject, OnOpenEngineerstTabButton, TutorialStory.OpenResetScreen);
            SelbeDor.Milestones.TutorialResetStarted.LogEvent();
        }

        private void OnOpenEngineerstTabButton()
        {
            SelbeDor.Milestones.TutorialResetTabOpened.LogEvent();
            TurnOnResetVisuals();
        }

        void TurnOnResetVisuals()
        {
            Singleton<TutorialOverlay>.Instance.ActivateTutorialForButton(null, OnOKClick, TutorialStory.ResetDesc);
        }

        void OnOKClick()
        {
            SelbeDor.Milestones.TutorialResetEnded.LogEvent();
            data.EnableScrollsInput();
            OnComplete();
        }
    }
}
