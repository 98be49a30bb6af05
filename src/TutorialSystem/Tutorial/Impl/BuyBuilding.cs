/*
 * Teaches buying the first building. StartPart unlocks only the Buildings bookmark, hides the
 * multi-buy button and scrolls the list to the top, then polls once a second. If building 0
 * reaches level 1 during the wait, the part ends at once. Otherwise an indicator appears, and a
 * per-frame watcher still ends the part if the player buys without help. Tapping the indicator
 * stops the watcher and highlights the first building button, and clicking that button ends the
 * part.
 */
using System.Collections;
using UnityEngine;

namespace Tutorial
{
    public class BuyBuilding : TutorialPart
    {
        /// <summary>
        /// The minimum number of seconds after the part starts before the hint may show. A popup or
        /// a scroll drag can make the wait longer.
        /// </summary>
        [SerializeField] float delay = 5f;

        Coroutine waitForClickCor;

        protected override void StartPart()
        {
            data.SetBookmarkLockedState(IdleSpaceUI.BookmarkType.Buildings, false);
            data.SetBookmarkLockedState(IdleSpaceUI.BookmarkType.Engineers, true);
            data.SetBookmarkLockedState(IdleSpaceUI.BookmarkType.FortuneWheel, true);
            data.SetBookmarkLockedState(IdleSpaceUI.BookmarkType.Shop, true);
            data.SetBookmarkLockedState(IdleSpaceUI.BookmarkType.Upgrades, true);
            data.MultiBuyButton.SetActive(false);
            data.buildingsScrollRect.verticalNormalizedPosition = 1;

            StartCoroutine(WaitForDelay());
        }

        protected override void SkipPart()
        {
        }

        IEnumerator WaitForDelay()
        {
            // The loop exits as soon as building 0 is at level 1 or higher, even before the delay
            // has passed. Otherwise it needs the delay to have passed with no popup or drag. With
            // a delay of 5, a purchase at second 2 ends the wait at the next one-second tick.
            while (CachedPlayerData.GetBuildingLevel(0) < 1 && (GetSecondsFromPartStart() < delay || data.IsAnyPopupActive() || data.IsPointerDownInAnyScroll()))
            {
                yield return new WaitForSeconds(1f);
            }

            // Checked again because the loop can exit for either reason.
            if (CachedPlayerData.GetBuildingLevel(0) >= 1)
            {
                End();
            }
            else
            {
                TurnOnVisuals();
            }
        }

        void TurnOnVisuals()
        {
            Singleton<TutorialOverlay>.Instance.ActivateTutorialIndicator(Display);
            waitForClickCor = StartCoroutine(WaitForClick());
        }

        IEnumerator WaitForClick()
        {
            while (true)
            {
                yield return null;
                if (CachedPlayerData.GetBuildingLevel(0) >= 1)
                {
                    End();
                    break;
                }
            }
        }

        void Display()
        {
            // Stopping the watcher here means it cannot call End a second time after the guided
            // click.
            if (waitForClickCor != null)
            {
                StopCoroutine(waitForClickCor);
                waitForClickCor = null;
            }

            data.DisableScrollsInput();
            data.buildingsScrollRect.ScrollToPhase(1, 0.7f);
            Singleton<TutorialOverlay>.Instance.ActivateTutorialForButton(data.FirstBuildingButton, OnTutorialButtonClick, TutorialStory.BuyBuilding, data.BuildingsBG);
            SelbeDor.Milestones.TutorialBuyPlaneStarted.LogEvent();
        }

        private void OnTutorialButtonClick()
        {
            data.EnableScrollsInput();
            End();
        }

        private void End()
        {
            SelbeDor.Milestones.TutorialBuyPlaneStarted.LogEvent();
            SelbeDor.Milestones.TutorialBuyPlaneEnded.LogEvent();
            Singleton<TutorialOverlay>.Instance.CloseIndicatorIfVisible();
            OnComplete();
        }
    }
}
