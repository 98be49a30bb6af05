/*
 * Teaches upgrading the first building to level 2. It waits for the delay while polling every 0.2
 * seconds. If the player has already passed level 1, the part restores the multi-buy button,
 * completes, and logs both the start and end milestones. Otherwise the first building button is
 * highlighted with scrolling turned off. Clicking it restores input and the multi-buy button.
 */
using System.Collections;
using UnityEngine;

namespace Tutorial
{
    public class BuyBuildingUpgrade : TutorialPart
    {
        [SerializeField] float delay = 5f;

        protected override void StartPart()
        {
            StartCoroutine(WaitForDelay());
        }

        protected override void SkipPart()
        {
            data.MultiBuyButton.gameObject.SetActive(true);
        }

        IEnumerator WaitForDelay()
        {
            // The loop exits as soon as building 0 reaches level 2. Otherwise it waits for the
            // delay to pass with no popup or scroll drag.
            while (CachedPlayerData.GetBuildingLevel(0) < 2 && (GetSecondsFromPartStart() < delay || data.IsAnyPopupActive() || data.IsPointerDownInAnyScroll()))
            {
                yield return new WaitForSeconds(0.2f);
            }

            if (CachedPlayerData.GetBuildingLevel(0) > 1)
            {
                SkipPart();
                OnComplete();
                SelbeDor.Milestones.TutorialUpgradePlaneStarted.LogEvent();
                SelbeDor.Milestones.TutorialUpgradePlaneEnded.LogEvent();
            }
            else
            {
                TurnOnVisuals();
            }
        }

        void TurnOnVisuals()
        {
            // Scroll input stays off while the button is highlighted and is turned back on in
            // OnTutorialButtonClick.
            data.DisableScrollsInput();
            data.buildingsScrollRect.ScrollToPhase(1, 0.7f);
            Singleton<TutorialOverlay>.Instance.ActivateTutorialForButton(data.FirstBuildingButton, OnTutorialButtonClick, TutorialStory.BuyBuildingUpgrade, data.BuildingsBG);
            SelbeDor.Milestones.TutorialUpgradePlaneStarted.LogEvent();
        }

        private void OnTutorialButtonClick()
        {
            data.EnableScrollsInput();
            Singleton<TutorialOverlay>.Instance.CloseIndicatorIfVisible();
            data.MultiBuyButton.gameObject.SetActive(true);
            SelbeDor.Milestones.TutorialUpgradePlaneEnded.LogEvent();
            OnComplete();
        }
    }
}
