using System.Linq;
using Xunit;

namespace Game.Tests
{
    // The tutorial on a new install, through the start: its parts' story cards, the indicator, the press
    // that completes a part, the restart that skips the parts done, and the settings screen's skip button.
    public class TutorialTests
    {
        private const string Overlay = "UI/tutorialOverlay/";

        [Fact]
        public void TheFirstPartShowsItsStoryOnTheFirstBuildingAndItsPurchaseStartsTheNextPartAlsoAfterARestart()
        {
            using var run = new GameRun();
            // The indicator is checked after eight seconds of play.
            string output = run.Play("wait 1", "click agreeButton", "wait 8", "show", "click indicator/guy", "wait 0.7", "show",
                "click okButton", "wait 0.7", "show", "click mask/buyButton", "wait 0.5", "show");
            // Split on the echoed command. Each show's text follows its "> show".
            string[] shows = output.Split("> show").Skip(1).ToArray();
            Assert.Contains(Overlay + "indicator/guy/label: Psst! Tap me!", shows[0]);
            Assert.Contains(Overlay + "stories/BuyBuilding/text: Welcome, boss! Buy your first building to start earning cash.", shows[1]);
            // the story read, the building's buy button is lifted above the fade, its copy holding its place
            Assert.Contains(Overlay + "fade/mask/buyButton/cost: 5", shows[2]);
            Assert.Contains("BuildingVisualItem/TutorialOverlayCopyObject/", shows[2]);
            // pressed, the building is bought, the button is back in its card and the next part starts
            Assert.DoesNotContain(Overlay, shows[3]);
            Assert.DoesNotContain("TutorialOverlayCopyObject", shows[3]);
            Assert.Contains("BuildingVisualItem/buyButton/label: UPGRADE", shows[3]);
            Assert.Contains("Tutorial. Start part :BuyBuildingUpgrade", output);
            // A finished part is saved as "1", so a restart skips it.
            Assert.Equal("1", run.Pref("Tutorial.BuyBuilding_TUTORIAL_PART_KEY"));

            output = run.Play("wait 1");
            // The trailing newline keeps BuyBuildingUpgrade from matching the BuyBuilding check.
            Assert.DoesNotContain("Start part :BuyBuilding\n", output);
            Assert.Contains("Tutorial. Start part :BuyBuildingUpgrade", output);
        }

        [Fact]
        public void TheSkipButtonEndsTheTutorialForGoodEvenWhileTheIndicatorIsShown()
        {
            using var run = new GameRun();
            // The skip is pressed while the indicator is shown.
            string output = run.Play("wait 1", "click agreeButton", "wait 8", "show", "click settingsButton", "click skipTutorialButton", "wait 6", "show");
            string[] shows = output.Split("> show").Skip(1).ToArray();
            Assert.Contains(Overlay + "indicator/guy/label", shows[0]);
            Assert.DoesNotContain(Overlay, shows[1]);
            Assert.Contains("action=TutorialSkippedByUser", output);
            // The completed flag is saved, so a restart starts no part.
            Assert.Equal("1", run.Pref("TUTORIAL_COMPLETED"));

            output = run.Play("wait 1");
            Assert.DoesNotContain("Start part", output);
        }
    }
}
