/*
 * Guides the player to jump to the next world once cash covers the ad-priced unlock cost read from
 * the first world settings entry. StartPart starts a polling coroutine. When its conditions hold,
 * an overlay indicator is shown and a second coroutine watches for the world ID to rise above
 * zero. Tapping the indicator cancels that watcher and leads to the jump button, going through the
 * Buildings tab first if it is closed. Both the guided click and the watcher end in End, which
 * logs the milestone, closes the indicator and completes.
 */
using System.Collections;
using UnityEngine;

namespace Tutorial
{
    public class AdvanceToNextEra : TutorialPart
    {
        Coroutine waitForClickCor;

        protected override void StartPart()
        {
            StartCoroutine(WaitForDelay());
        }

        protected override void SkipPart()
        {
        }

        IEnumerator WaitForDelay()
        {
            IdleCore.Cash cost = (IdleCore.Cash)DBs.CommonWorldSettings.WorldSettings[0].NextWorldUnlockCostWithAd;
            // Checked every frame. Waiting continues while cash is short, the Buildings tab is
            // closed, a popup is showing, or a scroll is being dragged. All four must clear in the
            // same frame.
            while (!Singleton<IdleCoreManager>.Instance.UIReader.GetCurrentCash().HasAmmount(cost) || !data.IsTabActive(IdleSpaceUI.BookmarkType.Buildings) || data.IsAnyPopupActive() || data.IsPointerDownInAnyScroll())
            {
                yield return null;
            }

            TurnOnVisuals();
        }

        void TurnOnVisuals()
        {
            waitForClickCor = StartCoroutine(WaitForClick());
            Singleton<TutorialOverlay>.Instance.ActivateTutorialIndicator(TryDisplay);
        }

        IEnumerator WaitForClick()
        {
            while (true)
            {
                yield return null;
                // A world ID above zero means the player advanced without the guided click, so the
                // part ends by itself.
                if (CachedPlayerData.WorldID > 0)
                {
                    End();
                    break;
                }
            }
        }

        void TryDisplay()
        {
            // Stopping the watcher here means it cannot call End a second time while the guided
            // flow is running.
            if (waitForClickCor != null)
            {
                StopCoroutine(waitForClickCor);
                waitForClickCor = null;
            }

            // Scrolling stays off until OnAdvanceToNextEraClicked turns it back on.
            data.DisableScrollsInput();
            if (!data.IsTabActive(IdleSpaceUI.BookmarkType.Buildings))
            {
                Singleton<TutorialOverlay>.Instance.ActivateTutorialForButton(data.BuildingsButton.gameObject, Display, TutorialStory.OpenBuildings);
            }
            else
            {
                Display();
            }
        }

        private void Display()
        {
            Singleton<TutorialOverlay>.Instance.ActivateTutorialForButton(data.JumpNowToNextEraButton, OnAdvanceToNextEraClicked, TutorialStory.AdvanceToNextEra, data.BuildingsBG);
            data.buildingsScrollRect.ScrollToPhase(0, 0.7f);
            data.NextEraVisualItem.TurnOnFreeJumpNow();
            SelbeDor.Milestones.TutorialAdvanceStarted.LogEvent();
        }

        private void OnAdvanceToNextEraClicked()
        {
            data.NextEraVisualItem.TurnOffFreeJumpNow();
            data.EnableScrollsInput();
            End();
        }

        private void End()
        {
            SelbeDor.Milestones.TutorialAdvanceEnded.LogEvent();
            Singleton<TutorialOverlay>.Instance.CloseIndicatorIfVisible();
            OnComplete();
        }

    }
}
