/*
 * Walks the player through the speed-up popup once the Buildings tab is open, the delay has passed
 * and nothing is blocking input. Tapping the indicator sends the player to the Buildings tab if
 * needed, then shows the speed-up icon in tutorial mode and highlights it. Opening the popup leads
 * to highlighting its speed-up button. That click turns tutorial mode off, restores scrolling and
 * completes the part. A static flag records completion.
 */
using System.Collections;
using UnityEngine;

namespace Tutorial
{
    public class SpeedUp : TutorialPart
	{
		[SerializeField] float delay = 10f;

		/// <summary>
		/// Static, so it is shared by every instance. It is set by both SkipPart and OnEnd and is
		/// never cleared here.
		/// </summary>
		static bool isCompleted = false;
        public static bool IsCompleted { get => isCompleted; }

		protected override void StartPart()
		{
			StartCoroutine(WaitForDelay());
		}

		protected override void SkipPart()
		{
			isCompleted = true;
		}

		IEnumerator WaitForDelay()
		{
            while (!data.IsTabActive(IdleSpaceUI.BookmarkType.Buildings) || GetSecondsFromPartStart() < delay || data.IsAnyPopupActive() || data.IsPointerDownInAnyScroll())
            {
                yield return new WaitForSeconds(1f);
            }

            TurnOnVisuals();
		}

		void TurnOnVisuals()
		{
			Singleton<TutorialOverlay>.Instance.ActivateTutorialIndicator(TryDisplay);
		}

        private void TryDisplay()
        {
            data.DisableScrollsInput();

            // The player can leave the Buildings tab between the indicator appearing and the tap,
            // so they are routed back to it first.
            if (!data.IsTabActive(IdleSpaceUI.BookmarkType.Buildings))
            {
                Singleton<TutorialOverlay>.Instance.ActivateTutorialForButton(data.BuildingsButton.gameObject, DisplayClickOnSpeedUpIcon, TutorialStory.OpenBuildings);
            }
            else
            {
                DisplayClickOnSpeedUpIcon();
            }
        }

        void DisplayClickOnSpeedUpIcon()
		{
			data.SpeedUpManager.ShowFromTutorial();
			// Tutorial mode stays on until OnEnd turns it off.
			data.SpeedUpManager.TurnOnTutorialMode();

			Singleton<TutorialOverlay>.Instance.ActivateTutorialForButton(data.SpeedUpButton, OnSpeedUpPopupOpened, TutorialStory.OpenSpeedUpPopup);
            SelbeDor.Milestones.TutorialSpeedupStarted.LogEvent();
        }

		void OnSpeedUpPopupOpened()
		{
            SelbeDor.Milestones.TutorialSpeedupPopupOpened.LogEvent();
            Singleton<TutorialOverlay>.Instance.ActivateTutorialForButton(data.SpeedUpButtonInPupup, OnEnd, TutorialStory.UseSpeedUp);
		}

		void OnEnd()
		{
			SelbeDor.Milestones.TutorialSpeedupEnded.LogEvent();
			data.SpeedUpManager.TurnOffTutorialMode();
			data.EnableScrollsInput();
			isCompleted = true;
			OnComplete();
		}
	}
}
