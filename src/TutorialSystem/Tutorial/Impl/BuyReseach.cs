/*
 * Teaches buying a research in two steps. The hint appears once enough time has passed and cash
 * covers the next level cost of the first upgrade that is not yet unlocked. After the indicator is
 * tapped, the Upgrades bookmark is unlocked and its button highlighted. Clicking it scrolls the
 * research list to the top and highlights the first research button in free mode. Clicking that
 * restores scroll input and completes the part.
 */
using System.Collections;
using UnityEngine;

namespace Tutorial
{
    public class BuyReseach : TutorialPart
    {
        [SerializeField] float delay = 5f;

        protected override void StartPart()
        {
            StartCoroutine(WaitForDelay());
        }

        protected override void SkipPart()
        {
            data.SetBookmarkLockedState(IdleSpaceUI.BookmarkType.Upgrades, false);
        }

        IEnumerator WaitForDelay()
        {
            // Read once when the coroutine starts, so the cost target stays fixed for the whole
            // wait. It takes element 0, so the list must not be empty.
            IdleCore.Upgrade info = Singleton<IdleCoreManager>.Instance.UIReader.GetNextNotUnlockedUpgrades()[0];

            // All four conditions must clear together: the delay has passed, cash is sufficient,
            // no popup is showing, and no scroll is being dragged.
            while (GetSecondsFromPartStart() < delay || !Singleton<IdleCoreManager>.Instance.UIReader.GetCurrentCash().HasAmmount(info.NextLevelCost) || data.IsAnyPopupActive() || data.IsPointerDownInAnyScroll())
            {
                yield return new WaitForSeconds(1f);
            }

            TurnOnOpenResearchesTabVisuals();
        }

        void TurnOnOpenResearchesTabVisuals()
        {
            Singleton<TutorialOverlay>.Instance.ActivateTutorialIndicator(Display);
        }

        void Display()
        {
            Singleton<TutorialOverlay>.Instance.ActivateTutorialForButton(data.ResearchButton.gameObject, OnOpenResearchesButton, TutorialStory.OpenResearchesTab);
            data.SetBookmarkLockedState(IdleSpaceUI.BookmarkType.Upgrades, false);
            data.DisableScrollsInput();
            SelbeDor.Milestones.TutorialResearchesStarted.LogEvent();
        }

        private void OnOpenResearchesButton()
        {
            SelbeDor.Milestones.TutorialResearchesTabOpened.LogEvent();
            TurnOnBuyResearchVisuals();
        }

        void TurnOnBuyResearchVisuals()
        {
            data.researchScrollRect.verticalNormalizedPosition = 1;
            // If there is no first research button, the flow completes straight away instead of
            // waiting on a click that cannot happen.
            if (data.FirstResearchButton != null)
            {
                data.FirstResearchButton.TurnOnFreeMode();
                Singleton<TutorialOverlay>.Instance.ActivateTutorialForButton(data.FirstResearchButton.gameObject, OnBuyResearchClick, TutorialStory.BuyResearch, data.ResearchBG);
            }
            else
            {
                OnBuyResearchClick();
                Debug.LogError("Never should be here!");
            }
        }

        void OnBuyResearchClick()
        {
            SelbeDor.Milestones.TutorialResearchesEnded.LogEvent();
            data.EnableScrollsInput();
            OnComplete();
        }
    }
}
