using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using IdleCore;
using SimpleJSON;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The main screen through the start: the buildings' cards, the multi-buy button, the top panel's cash and the bookmarks.
    public class MainUITests
    {
        /// <summary>
        /// Path prefix of the first building card in the "show" output.
        /// </summary>
        private const string FirstCard = "waterfall/buildingPrefab(Clone)/BuildingVisualItem/";
        private const string SkipTutorial = "call tutorialController SkipTutorial";

        [Fact]
        public void TheFirstBuildingIsBoughtWithTheStartCashAndEarns()
        {
            using var run = new GameRun();
            string output = run.Play("wait 1", "show", "click buyButton", "show", "wait 3", "show");
            // Split on each "show" command; Skip(1) drops what came before the first one, so
            // shows[i] is the i-th show.
            string[] shows = output.Split("> show").Skip(1).ToArray();

            Assert.Contains("headerVisualManager/title: Pioneer Era", shows[0]);
            Assert.Equal("BUY", Card(shows[0], "buyButton/label"));
            Assert.Equal("Parking", Card(shows[0], "localizeName"));
            Assert.Equal("5", Card(shows[0], "buyButton/cost"));
            // The start cash is 50 and the first level costs 5.
            Assert.Equal("50", Cash(shows[0]));

            Assert.Equal("UPGRADE", Card(shows[1], "buyButton/label"));
            Assert.Equal("1", Card(shows[1], "sideBarsController/levelText"));
            Assert.Equal("2.5", Card(shows[1], "incomeText"));
            Assert.True(double.Parse(Cash(shows[2])) > double.Parse(Cash(shows[1])));
        }

        [Fact]
        public void MultiBuyTenBuysTenLevelsOnceAffordable()
        {
            using var run = new GameRun();
            // Six single presses reach level 6. At X10 the next ten levels cost 234.83, which is
            // not yet affordable; after 20 s of income the press buys them, giving level 16.
            var clicks = Enumerable.Repeat("click buyButton", 6);
            string output = run.Play(new[] { "wait 1", SkipTutorial }.Concat(clicks).Concat(new[] {
                "click multiBuyButtonController", "click buyButton", "show", "wait 20", "click buyButton", "show" }).ToArray());
            string[] shows = output.Split("> show").Skip(1).ToArray();

            Assert.Contains("multiBuyButtonText: X10", shows[0]);
            Assert.Equal("6", Card(shows[0], "sideBarsController/levelText"));
            Assert.Equal("234.83", Card(shows[0], "buyButton/cost"));
            Assert.Equal("16", Card(shows[1], "sideBarsController/levelText"));
            // While X10 is chosen the saved multiplier is "1".
            Assert.Equal("1", run.Pref("CURRENT_MULTI_BUY_MULTIPLIER_KEY"));
        }

        [Fact]
        public void TheBookmarkIsRememberedAfterARestartAndTheNextEraRethemesTheScreen()
        {
            using var run = new GameRun();
            Assert.Contains("screens: Upgrades", run.Play("wait 1", SkipTutorial, "click buttonsHolder/Upgrades", "show"));

            // the save comes back from the cloud with the next era's price, as another device left it
            var save = JSONNode.Parse(run.Pref("CLOUD_DATA"));
            // 20000000 in cash is enough for the next era.
            save["COMMON_VARIABLES"]["CASH"] = "20000000";
            // Dated a minute ahead, so the snapshot counts as newer than the local save and is
            // loaded.
            run.PutCloudSnapshot(save.ToString(), DateTime.UtcNow.AddMinutes(1));
            string output = run.Play("wait 1", "show", "click buttonsHolder/Buildings", "call UINextEraVisualItem OnAdvanceToNextEraButton", "wait 1", "show");
            string[] shows = output.Split("> show").Skip(1).ToArray();

            Assert.Contains("screens: Upgrades", shows[0]);
            Assert.Contains("screens: Buildings", shows[1]);
            Assert.Contains("headerVisualManager/title: Jet Era", shows[1]);
            // With the Buildings bookmark open, "1" is saved.
            Assert.Equal("1", run.Pref("LAST_OPENED_BOOKMARK"));
        }

        // The first card's text at a path under the card.
        private static string Card(string show, string part)
        {
            // "." stops at the line end, so only that line's text is taken; it is empty when the
            // path is absent.
            return Regex.Match(show, Regex.Escape(FirstCard + part) + ": (.*)").Groups[1].Value.Trim();
        }

        private static string Cash(string show)
        {
            // Only digits and dots are taken, so any suffix after the number is dropped.
            return Regex.Match(show, "coinsAmountText: ([0-9.]+)").Groups[1].Value;
        }
    }

    /// <summary>
    /// Shares the "Game state" collection because it changes PlayerPrefs and game statics.
    /// </summary>
    [Collection("Game state")]
    public class MultiBuyRuleTests
    {
        // The multi-buy button cycles X1, X10, X25, X50 and back, a press buying the number after the X; a new
        // era starts at the most levels of its first building the cash buys (X1 in the first era).
        [Fact]
        public void TheMultiBuyButtonCyclesAndANewEraChoosesTheCount()
        {
            using var data = new GameData();
            data.StartCore();
            // Already marked as reported, so the first press sends no analytics event.
            PlayerPrefs.SetInt("SelbeDor.Milestones.BuyingMultiplierChanged.<>c-WasEventReported", 1); // its one-time analytics event was sent before
            var button = new GameObject("multiBuy").AddComponent<UIMultiBuyButtonController>();
            // A new button has none of its private text fields set, so they are given text
            // components before OnButton writes to them.
            foreach (var field in new[] { "multiBuyButtonText", "multiBuyButtonTextShadow" })
                typeof(UIMultiBuyButtonController).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(button, new GameObject(field).AddComponent<TextMeshProUGUI>());
            try
            {
                // Select is lazy; ToArray below makes the four presses.
                var counts = Enumerable.Range(0, 4).Select(_ => { button.OnButton(); return StoredDataHelper.Buildings.GetCurrentMultiBuyMultiplier(); });
                Assert.Equal(new[] { 10, 25, 50, 1 }, counts.ToArray());

                data.Facade.CommonVariables.WorldID = 1;
                // With 200 cash the new era opens at X10, with 1e9 at X25, and in world 0 always
                // at X1.
                data.Facade.CommonVariables.Cash = 200;
                CoreEventsUnityImpl.OnWorldChangedAction(1);
                Assert.Equal(MultiBuyMultiplier.X10, DeviceData.CurrentMultiBuyMultiplier);
                data.Facade.CommonVariables.Cash = 1e9;
                CoreEventsUnityImpl.OnWorldChangedAction(1);
                Assert.Equal(MultiBuyMultiplier.X25, DeviceData.CurrentMultiBuyMultiplier);
                CoreEventsUnityImpl.OnWorldChangedAction(0);
                Assert.Equal(MultiBuyMultiplier.X1, DeviceData.CurrentMultiBuyMultiplier);
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(button.gameObject);
            }
        }
    }
}
