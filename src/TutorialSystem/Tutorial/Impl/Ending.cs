/*
 * Shows the ending story with scroll input off. On OK it logs the milestone, restores scrolling
 * and completes the part.
 */
namespace Tutorial
{
    public class Ending : TutorialPart
    {
        protected override void StartPart()
        {
            Display();
        }

        protected override void SkipPart()
        {
        }

        void Display()
        {
            data.DisableScrollsInput();
            // A null target highlights no button, and OnOKButtonClick is passed in as the next
            // step.
            Singleton<TutorialOverlay>.Instance.ActivateTutorialForButton(null, OnOKButtonClick, TutorialStory.Ending);
            SelbeDor.Milestones.TutorialEndingStarted.LogEvent();
        }

        private void OnOKButtonClick()
        {
            SelbeDor.Milestones.TutorialEndingEnded.LogEvent();
            data.EnableScrollsInput();
            OnComplete();
        }
    }
}
