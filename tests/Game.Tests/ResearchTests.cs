/*
 * Each test starts a GameRun from a cloud snapshot, whose COMMON_VARIABLES and optional extra
 * top-level members are joined into JSON as text. It plays a command list, splits the output at
 * each "> show" echo so that shows[n] holds the nth show's print, and reads the saved CLOUD_DATA
 * back through SimpleJSON.
 */
using System;
using System.Linq;
using SimpleJSON;
using Xunit;

namespace Game.Tests
{
    // The research screen, the engineers screen with the world reset, and the next-era card, played through
    // the start on a cloud snapshot that brings the cash (and the session income the engineers come from).
    public class ResearchTests
    {
        /// <summary>
        /// rest, when given, must begin with a comma; the snapshot is dated a minute ahead, and the
        /// caller disposes the returned run.
        /// </summary>
        private static GameRun WithSnapshot(string commonVariables, string rest = "")
        {
            var run = new GameRun();
            run.PutCloudSnapshot("{\"COMMON_VARIABLES\":{" + commonVariables + "}" + rest + "}", DateTime.UtcNow.AddMinutes(1));
            return run;
        }

        private static JSONNode Saved(GameRun run)
        {
            return JSONNode.Parse(run.Pref("CLOUD_DATA"));
        }

        // What the last "show" printed.
        private static string LastShow(string output)
        {
            // Ordinal search for the last echo; output with no "show" makes LastIndexOf return -1
            // and Substring throw.
            return output.Substring(output.LastIndexOf("> show", StringComparison.Ordinal));
        }

        [Fact]
        public void ResearchIsBoughtWithEnoughCashAndRefusedWithout()
        {
            using var run = WithSnapshot("\"CASH\":\"1000\"");
            // The buy is pressed twice: the first buys Parking research 1 for 250, leaving 750,
            // and the second is refused because the next level costs 2.5 K.
            string output = run.Play("wait 1", "click agreeButton", "call tutorialController SkipTutorial", "click buttonsHolder/Upgrades", "wait 0.3",
                "call UIUpgradeButtonController OnBuyButtonClicked", "wait 0.3",
                "call UIUpgradeButtonController OnBuyButtonClicked", "wait 0.3", "show");

            string shown = LastShow(output);
            // A bought research is replaced in the list by its next level.
            Assert.DoesNotContain("Parking research 1", shown);
            Assert.Contains("UpgradeVisualItem/nameText: Bar research 1", shown);
            Assert.Contains("UpgradeVisualItem/nameText: Parking research 2", shown);
            Assert.Contains("upgradeCostText: 2.5 K", shown);
            Assert.Contains("coinsAmountText: 750", shown);
            var saved = Saved(run);
            Assert.Equal("750", saved["COMMON_VARIABLES"]["CASH"].Value);
            Assert.Equal(1, saved["UPGRADES_PROGRESS_DATA"].Count);
            Assert.Equal("1", saved["UPGRADES_PROGRESS_DATA"][0]["UPGRADE_LEVEL"].Value);
        }

        [Fact]
        public void TheResetGivesTheEngineersTheScreenShowsAndStartsOverAtTheFirstEra()
        {
            // Two engineers, a session income of 25e6 worth five more, world 1, and building 10 at
            // level 3.
            using var run = WithSnapshot("\"CASH\":\"5000000\",\"ENGINEERS\":\"2\",\"SESSION_INCOME\":\"25000000\",\"WORLD_ID\":\"1\"",
                ",\"BUILDINGS_PROGRESS_DATA\":[{\"ID\":\"10\",\"LEVEL\":\"3\",\"INCOME_PROGRESS\":\"0\",\"WAS_EVER_BOUGHT\":\"True\"}]");
            string output = run.Play("wait 1", "click agreeButton", "click buttonsHolder/Engineers", "wait 0.3", "show",
                "click resetButtonVisuals", "show", "click resetPopup/yesButton", "wait 1.5", "show");

            // shows[0] is the output before the first "show".
            string[] shows = output.Split("> show");
            Assert.Contains("engineersCountText: Engineers: 2", shows[1]);
            Assert.Contains("resetButtonEngineersText: Engineers after reset: +5", shows[1]);
            Assert.Contains("popups: resetPopup", shows[2]);
            Assert.Contains("popups: resetOfferPopup", shows[3]);
            Assert.Contains("headerVisualManager/title: Pioneer Era", shows[3]);
            var saved = Saved(run);
            // After the reset: 2 + 5 = 7 engineers, world 0, cash 50 and building 10 back at level
            // 0.
            Assert.Equal("7", saved["COMMON_VARIABLES"]["ENGINEERS"].Value);
            Assert.Equal("0", saved["COMMON_VARIABLES"]["WORLD_ID"].Value);
            Assert.Equal("50", saved["COMMON_VARIABLES"]["CASH"].Value);
            var buildings = saved["BUILDINGS_PROGRESS_DATA"];
            Assert.Equal("0", Enumerable.Range(0, buildings.Count).Select(i => buildings[i]).First(b => b["ID"].Value == "10")["LEVEL"].Value);
        }

        // The research list, seen before, follows into the new era. From the fifth era to the sixth, the last
        // playable one, whose card names the coming era and opens the coming-soon popup instead.
        [Fact]
        public void TheNextEraCardAdvancesAtItsFullCostAndTheLastOneIsComingSoon()
        {
            // World 4 with 9e8 cash, enough for one advance at full cost.
            using var run = WithSnapshot("\"CASH\":\"900000000\",\"WORLD_ID\":\"4\"");
            string output = run.Play("wait 1", "click agreeButton", "call tutorialController SkipTutorial", "click buttonsHolder/Upgrades", "wait 0.3",
                "click buttonsHolder/Buildings", "call UINextEraVisualItem OnAdvanceToNextEraButton", "wait 1.2", "show",
                "click buttonsHolder/Upgrades", "wait 0.3", "show",
                "click buttonsHolder/Buildings", "call UINextEraVisualItem OnAdvanceToNextEraButton", "wait 1.2", "show");

            string[] shows = output.Split("> show");
            Assert.Contains("headerVisualManager/title: Galaxy Era", shows[1]);
            Assert.Contains("UINextEraVisualItem/title: Universe Era", shows[1]);
            // The advance leaves 50 cash, and the research list of the new era starts at Parking
            // research 1 for 1.5 K.
            Assert.Contains("coinsAmountText: 50", shows[1]);
            Assert.Contains("UpgradeVisualItem/nameText: Parking research 1", shows[2]);
            Assert.Contains("upgradeCostText: 1.5 K", shows[2]);
            Assert.Contains("popups: comingSoonPopup", shows[3]);
            Assert.Contains("comingSoonPopup/localizeTitle: Universe Era", shows[3]);
            // The second advance opens the coming-soon popup and the saved world stays 5.
            Assert.Equal("5", Saved(run)["COMMON_VARIABLES"]["WORLD_ID"].Value);
        }

        // Short of the full cost the card's advance is refused and its jump now takes half after a video
        // (which may fail: it is tried again); in the tutorial's free mode it costs nothing and needs no video.
        [Fact]
        public void TheNextEraIsRefusedWhenShortJumpsAtHalfCostAfterAVideoAndFreeInTheTutorial()
        {
            // 6e6 cash: short of the full cost but enough for the half-cost jump.
            using var run = WithSnapshot("\"CASH\":\"6000000\"");
            var commands = new[] { "wait 1", "click agreeButton", "call tutorialController SkipTutorial", "call UINextEraVisualItem OnAdvanceToNextEraButton", "wait 1", "show" }
                .Concat(Enumerable.Repeat(new[] { "call UINextEraVisualItem OnJumpNowToNextEraButton", "wait 1" }, 6).SelectMany(c => c))
                .Concat(new[] { "show", "call UINextEraVisualItem TurnOnFreeJumpNow", "call UINextEraVisualItem OnJumpNowToNextEraButton", "wait 1", "show" });
            string[] shows = run.Play(commands.ToArray()).Split("> show");

            Assert.Contains("headerVisualManager/title: Pioneer Era", shows[1]);
            Assert.Contains("headerVisualManager/title: Jet Era", shows[2]);
            Assert.Contains("headerVisualManager/title: Space Era", shows[3]);
            // The paid jump and the free jump each move one era, from 0 to 2.
            Assert.Equal("2", Saved(run)["COMMON_VARIABLES"]["WORLD_ID"].Value);
        }
    }
}
