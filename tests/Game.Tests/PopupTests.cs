/*
 * Plays the game's popup flows end to end through GameRun: the EULA on first start, the back key's
 * quit popup, the comeback, the reset and its offer, rate-us, consent withdrawal, the story note,
 * and the purchase result. Each test sends commands and reads the printed "popups:" lines, the
 * text lines of each "show", the "OpenURL" lines and the prefs file. Some runs start from an
 * edited save or a cloud snapshot, so they begin with the cash or income a popup needs. Where the
 * result depends on whether a rewarded video succeeded, the test reads that outcome from the
 * output and asserts the matching branch.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using SimpleJSON;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PopupTests
    {
        [Fact]
        public void TheEulaIsShownOnAFirstStartAndAgreeingAcceptsItForGood()
        {
            using var run = new GameRun();
            // The first click lands on the text's privacy link and the second on plain text.
            string output = run.Play("wait 1", "show", "click eulaPopup/descriptionText Privacy", "click eulaPopup/descriptionText play",
                "click agreeButton", "wait 0.3", "show");
            // One entry per "show": the EULA at first, then none once it is agreed.
            Assert.Equal(new[] { "eulaPopup", "" }, Popups(output));
            Assert.Contains("eulaPopup/descriptionText: To play, please accept our <link=\"terms_of_service\">Terms of Service</link>", output);
            // the text's link opens its address; a press off the links opens nothing
            Assert.Equal(new[] { "OpenURL: http://127.0.0.1:38080/privacy.html" }, output.Split('\n').Where(l => l.StartsWith("OpenURL")));
            // Acceptance is kept as a pref, so the second start on the same folder shows no EULA.
            Assert.Equal("1", run.Pref("IsGDPRAccepted_KEY"));

            output = run.Play("wait 1", "show");
            Assert.Equal(new[] { "" }, Popups(output));
        }

        [Fact]
        public void TheBackKeysQuitPopupWaitsForTheOpenPopupAndThenCancelsOrQuits()
        {
            using var run = new GameRun();
            // While the EULA is open the back key opens nothing; after agreeing it opens the quit
            // popup, which is cancelled once and then used to quit.
            string output = run.Play("wait 1", "key Escape", "wait 0.3", "show",
                "click agreeButton", "key Escape", "wait 0.3", "show",
                "click cancelButton", "wait 0.3", "show",
                "key Escape", "wait 0.3", "click quitButton", "wait 1", "show");
            // Four "show" commands but three entries: the game has quit before the last one.
            Assert.Equal(new[] { "eulaPopup", "quitPopup", "" }, Popups(output));
            Assert.Contains("quitPopup/title: Do you want to leave the game?", output);
            // The game prints "quit" right after the click, so the exit came from the button and
            // not from the trailing "quit" that Play sends.
            Assert.Contains("> click quitButton\nquit\n", output);
        }

        [Fact]
        public void TheComebackPopupOffersTheOfflineIncomeAndPaysWhatItShows()
        {
            using var run = new GameRun();
            // One building is bought so that there is income to earn while away.
            run.Play("wait 1", "click agreeButton", "call BuildingVisualItem OnBuyButtonClicked", "wait 0.3");
            // Written in the invariant culture format the save uses; EditSave also marks the
            // tutorial done, so the comeback popup is not held back by it.
            EditSave(run, ("LAST_INCOME_TIME", DateTime.UtcNow.AddMinutes(-11).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)));
            double cashBefore = SavedDouble(run, "CASH");

            string output = run.Play("wait 1", "show", "click yesButton", "wait 0.3", "show", "click noButton", "wait 0.3", "show");
            // The popup stays open after yes, with the amount to collect, and closes on no.
            Assert.Equal(new[] { "comebackPopup", "comebackPopup", "" }, Popups(output));
            Assert.Contains("comebackPopup/firstDescriptionText: While you were away for 11 minutes, your buildings earned", output);
            // a watched video makes the doubled amount offered the amount to collect
            string[] toCollect = Texts(output, "comebackPopup/firstCashText"), doubledOffer = Texts(output, "secondTextsHolder/secondCashText");
            bool doubled = output.Contains("comebackPopup/title: DOUBLED!");
            // After a watched video the second amount to collect equals the doubled offer without
            // its '?'; otherwise it is the amount shown at first.
            Assert.Equal(doubled ? doubledOffer[0].TrimEnd('?') : toCollect[0], toCollect[1]);
            double collected = Amount(toCollect[1]);
            // Allows up to 100 more than the collected amount, for income earned during the run's
            // own waits.
            Assert.InRange(SavedDouble(run, "CASH") - cashBefore, collected, collected + 100);
        }

        [Fact]
        public void AResetIsConfirmedAndThenOffersMoreEngineersForAVideo()
        {
            using var run = new GameRun();
            // Dated a minute ahead and holding a session income of 1e8, enough for engineers at
            // reset.
            run.PutCloudSnapshot("{\"COMMON_VARIABLES\":{\"SESSION_INCOME\":\"100000000\"}}", DateTime.UtcNow.AddMinutes(1));
            string output = run.Play("wait 1", "click agreeButton", "click settingsButton", "click skipTutorialButton", "click buttonsHolder/Engineers", "click resetButtonVisuals", "wait 0.3", "show",
                "click resetPopup/yesButton", "wait 1", "show", "click videoButton", "wait 0.3", "show");
            Assert.Equal(new[] { "resetPopup", "resetOfferPopup" }, Popups(output).Take(2));
            Assert.Contains("resetOfferPopup/descriptionText: Watch a video to get 2 ", output);
            // Whether the video paid out is read from the logged event, and the next checks follow
            // that branch.
            bool collected = output.Contains("action=ResetBonus | label=Collected");
            Assert.Equal(collected ? "" : "resetOfferPopup", Popups(output)[2]);
            // The video adds 2 engineers to the 10 the reset gives.
            Assert.Equal(collected ? "12" : "10", SavedString(run, "ENGINEERS"));
            Assert.Equal("2", SavedString(run, "RESET_NUMBER"));
        }

        [Fact]
        public void RateUsIsOfferedAtTheFirstBuildingOfANewEraUntilRated()
        {
            using var run = new GameRun();
            // Enough cash for the advance in the first run, which is then cut to 20000 through
            // EditSave.
            run.PutCloudSnapshot("{\"COMMON_VARIABLES\":{\"CASH\":\"20000000\"}}", DateTime.UtcNow.AddMinutes(1));
            run.Play("wait 1", "click agreeButton", "call UINextEraVisualItem OnAdvanceToNextEraButton", "wait 1");
            EditSave(run, ("CASH", "20000"));

            string output = run.Play("wait 1", "call BuildingVisualItem OnBuyButtonClicked", "wait 0.3", "show", "click rateNowButton", "wait 0.3", "show");
            Assert.Equal(new[] { "rateUsPopup", "" }, Popups(output));
            // Rating opens the store page, marks the game as rated and clears the after-advance
            // flag.
            Assert.Contains("OpenURL: market://details?id=YOUR_APP_ID", output);
            Assert.Equal("1", run.Pref("WasGameRatedByUser_KEY"));
            Assert.Equal("0", run.Pref("FirstBuildingUpgradeAfterWorldAdvance_KEY"));
        }

        [Fact]
        public void WithdrawingConsentQuitsAndTheNextStartAsksForItAgain()
        {
            using var run = new GameRun();
            string output = run.Play("wait 1", "click agreeButton", "click settingsButton", "click withdrawConsentButton", "wait 0.3", "show",
                "click withdrawConsentPopup/quitButton", "wait 1", "show");
            // Only one entry, because the quit button ends the run before the second "show".
            Assert.Equal(new[] { "withdrawConsentPopup" }, Popups(output));
            // Withdrawal stores "0", so the next start asks again.
            Assert.Equal("0", run.Pref("IsGDPRAccepted_KEY"));

            output = run.Play("wait 1", "show");
            Assert.Equal(new[] { "eulaPopup" }, Popups(output));
        }

        // The note opens from the bought building's button; the back key presses the popup's exit button.
        [Fact]
        public void ABuildingsStoryNoteOpensInItsPopupAndCloses()
        {
            using var run = new GameRun();
            string output = run.Play("wait 1", "click agreeButton", "call BuildingVisualItem OnBuyButtonClicked", "click storyNoteController/button", "wait 0.3", "show",
                "key Escape", "wait 0.3", "show");
            Assert.Equal(new[] { "storyNoteInfoPopup", "" }, Popups(output));
            Assert.Contains("storyNoteInfoPopup/title: Parking", output);
            Assert.Contains("storyNoteInfoPopup/scrollRectContent/noteText: The story of the Parking.", output);
            // Seeing a note is saved in the common variables of the cloud save.
            Assert.Equal("True", SavedString(run, "WAS_ANY_PLANE_NOTE_EVER_SEEN"));
        }

        [Fact]
        public void APurchasesLoadingPopupClosesWithTheStoresAnswerAndLeavesNoPopupOpenBehindIt()
        {
            using var run = new GameRun();
            string output = run.Play("wait 1", "click agreeButton", "call buttonsHolder/Shop OnButtonClicked", "click Wallet/buyButton", "show",
                "click resultPopup/closeButton", "key Escape", "wait 0.3", "show");
            // The loading popup is gone once the store answers; after the result popup is closed,
            // the back key finds no popup left and opens the quit popup.
            Assert.Equal(new[] { "resultPopup", "quitPopup" }, Popups(output));
        }

        private static string[] Popups(string output)
        {
            // Takes the part after "popups:", whose length is 7; a show with no popup open gives
            // "".
            return output.Split('\n').Where(l => l.StartsWith("popups:")).Select(l => l.Substring(7).Trim()).ToArray();
        }

        // What the texts at the end of this path showed, show after show.
        private static string[] Texts(string output, string path)
        {
            // The value after the first ": " on each line whose path ends with the given one, in
            // order of the shows.
            return output.Split('\n').Where(l => l.Contains("/" + path + ": ")).Select(l => l.Substring(l.IndexOf(": ") + 2).TrimEnd()).ToArray();
        }

        // A shown amount of cash, "1.65 K <sprite=0>" read as 1650.
        private static double Amount(string text)
        {
            string[] words = text.Split(' ');
            // Only "K" is scaled: "1.65 K <sprite=0>" reads as 1650, while "750 <sprite=0>" reads
            // as 750.
            return double.Parse(words[0], CultureInfo.InvariantCulture) * (words[1] == "K" ? 1000 : 1);
        }

        private static string SavedString(GameRun run, string key)
        {
            // The CLOUD_DATA pref is the whole save as a JSON string, read here through its
            // COMMON_VARIABLES object.
            return JSONNode.Parse(run.Pref("CLOUD_DATA"))["COMMON_VARIABLES"][key].Value;
        }

        private static double SavedDouble(GameRun run, string key)
        {
            return double.Parse(SavedString(run, key), CultureInfo.InvariantCulture);
        }

        // The save as the last run left it, with some of its values changed and the tutorial done.
        private static void EditSave(GameRun run, params (string key, string value)[] values)
        {
            string path = Path.Combine(run.DataFolder, "PlayerPrefs.json");
            var prefs = JsonNode.Parse(File.ReadAllText(path));
            // Each pref is a [type, value] pair, so the save text sits at index 1.
            var save = JsonNode.Parse((string)prefs["CLOUD_DATA"][1]);
            foreach (var (key, value) in values)
                save["COMMON_VARIABLES"][key] = value;
            prefs["CLOUD_DATA"][1] = save.ToJsonString();
            // Written as an "i"-typed pair, in the same form as the other prefs.
            prefs["TUTORIAL_COMPLETED"] = new JsonArray("i", "1");
            File.WriteAllText(path, prefs.ToJsonString());
        }
    }

    [Collection("Game state")]
    public class PopupRulesTests
    {
        [Fact]
        public void RateUsIsDueOnlyAfterAnEraAdvanceOutsideTheDelayAndNeverOnceRated()
        {
            using var data = new GameData();
            Assert.False(DeviceData.ShouldDisplayRateUsPopUp);

            DeviceData.FirstBuildingUpgradeAfterWorldAdvance = true;
            Assert.True(DeviceData.ShouldDisplayRateUsPopUp);

            DeviceData.LastRateUsPopup = DateTime.UtcNow.AddSeconds(-DBs.CommonSettings.DelayBetweenRateUsPopups + 5);
            Assert.False(DeviceData.ShouldDisplayRateUsPopUp);
            DeviceData.LastRateUsPopup = DateTime.UtcNow.AddSeconds(-DBs.CommonSettings.DelayBetweenRateUsPopups - 5);
            Assert.True(DeviceData.ShouldDisplayRateUsPopUp);

            DeviceData.WasGameRatedByUser = true;
            Assert.False(DeviceData.ShouldDisplayRateUsPopUp);
        }
    }
}
