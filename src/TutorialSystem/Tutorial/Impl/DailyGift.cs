/*
 * Shows the shop's daily gift after a delay that defaults to ten seconds, once no popup or scroll
 * drag is active. Tapping the indicator unlocks the Shop bookmark and highlights its button. That
 * click leads to highlighting the daily gift button over the shop background. Claiming the gift
 * restores scroll input and completes the part. SkipPart only unlocks the Shop bookmark.
 */
using System.Collections;
using UnityEngine;

namespace Tutorial
{
    public class DailyGift : TutorialPart
    {
        [SerializeField] float delay = 10f;

        protected override void StartPart()
        {
            StartCoroutine(WaitForDelay());
        }

        protected override void SkipPart()
        {
            data.SetBookmarkLockedState(IdleSpaceUI.BookmarkType.Shop, false);
        }

        IEnumerator WaitForDelay()
        {
            // Polled once a second, so the hint can appear up to a second after the conditions
            // clear.
            while (GetSecondsFromPartStart() < delay || data.IsAnyPopupActive() || data.IsPointerDownInAnyScroll())
            {
                yield return new WaitForSeconds(1f);
            }

            TurnOnOpenShopTabVisuals();
        }

        void TurnOnOpenShopTabVisuals()
        {
            Singleton<TutorialOverlay>.Instance.ActivateTutorialIndicator(DisplayOpenTabTutorial);
            SelbeDor.Milestones.TutorialStoreStarted.LogEvent();
        }

        private void DisplayOpenTabTutorial()
        {
            // Scroll input stays off through both highlight steps and is turned back on only in
            // OnClaimDailyGiftClick.
            data.DisableScrollsInput();
            data.SetBookmarkLockedState(IdleSpaceUI.BookmarkType.Shop, false);
            Singleton<TutorialOverlay>.Instance.ActivateTutorialForButton(data.ShopButton.gameObject, DisplayClaimDailyGiftTutorial, TutorialStory.OpenShopTab);
        }

        private void DisplayClaimDailyGiftTutorial()
        {
            SelbeDor.Milestones.TutorialStoreShopTabOpened.LogEvent();
            Singleton<TutorialOverlay>.Instance.ActivateTutorialForButton(data.DailyGiftButton, OnClaimDailyGiftClick, TutorialStory.ClaimDailyGift, data.ShopBG);
        }

        private void OnClaimDailyGiftClick()
        {
            SelbeDor.Milestones.TutorialStoreEnded.LogEvent();
            data.EnableScrollsInput();
            OnComplete();
        }
    }
}
