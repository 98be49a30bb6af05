/*
 * Checks the fortune wheel, the speed-up clock and the debug time skip through full runs, then the
 * rules beneath them without a run. Returning writes a PlayerPrefs.json for a player past the EULA
 * and the tutorial. Boosts and Boost write saved temporary boosts into a cloud snapshot. Shows
 * cuts a run's output at each show, and Count counts printed analytics lines, so a video test
 * compares offers collected with videos watched. WheelRuleTests draws wheel pieces through
 * reflection and checks that boosts add to the income until their time runs out.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using IdleCore;
using SimpleJSON;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The fortune wheel, the speed-up and the time skip, through the start; then the rules they rest on.
    // Rewarded videos are watched fully only 75% of the time here: a test with a video checks each outcome.
    public class WheelTests
    {
        private const string Wheel = "/fortuneWheelScreenManager/holder/";
        private const string BottomTimer = "bottomPanel/timerController/timerText: ";
        private const string OpenWheel = "click bookmarksPanel/buttonsHolder/FortuneWheel";
        private const string Spin = "click spinButtonController/uI3DButtonVisuals";
        /// <summary>
        /// Printed for each rewarded video watched; SpeedUpTests counts it too.
        /// </summary>
        internal const string Watched = "category=Transaction | action=RewardedVideo";

        [Fact]
        public void TheFirstSpinIsFreeAndSetsTheMultiplierAndFourHoursOfBonus()
        {
            using var run = new GameRun();
            Returning(run);
            // shown[0] is what printed before the first show, so the wheel screen is shown[1] and
            // the spin's outcome shown[2].
            string[] shown = Shows(run.Play("wait 1", OpenWheel, "wait 1", "show", Spin, "wait 7", "show"));

            Assert.Contains(Wheel + "spinHolder/spinButtonController/spinButtonText: SPIN!\n", shown[1]);
            // A 4-hour bonus shown a few seconds after the spin reads 3h 59m, the partial minute
            // not counted.
            Assert.Contains(Wheel + "respinHolder/timerText: 3h 59m", shown[2]);
            Assert.Contains(BottomTimer + "3h 59m", shown[2]);
            // The first spin is free, so no watched video is printed.
            Assert.DoesNotContain(Watched, shown[2]);
            var boost = Boost(run, TemporaryBoostType.FortuneWheel);
            Assert.True(boost["IS_ACTIVE"].AsBool);
            Assert.InRange(boost["MULTIPLIER"].AsInt, 2, 4);
            // TIME_LEFT is in seconds: between 4 hours less 10 seconds and 4 hours, allowing for
            // the play after the spin.
            Assert.InRange(boost["TIME_LEFT"].AsDouble, 4 * 3600 - 10, 4 * 3600);
            Assert.Equal("1", run.Pref("HasEverUsedFortuneWheel_KEY"));
        }

        [Fact]
        public void TheNextSpinNeedsAWatchedVideo()
        {
            using var run = new GameRun();
            Returning(run, ",\"HasEverUsedFortuneWheel_KEY\":[\"i\",\"1\"]");
            string[] shown = Shows(run.Play("wait 1", OpenWheel, "wait 1", "show", Spin, "wait 7", Spin, "wait 7", "show"));

            // With the wheel already used, the button reads SPIN with a sprite icon instead of the
            // free SPIN!.
            Assert.Contains("spinButtonText: SPIN\n", shown[1]);
            Assert.Contains("spinButtonIcon: <sprite=0>", shown[1]);
            // Spins collected must equal videos watched; the bonus is active and its bottom timer
            // printed only when one spin was collected.
            int spins = Count(shown[2], "Offers | action=FortuneWheelSpin | label=Collected");
            Assert.Equal(Count(shown[2], Watched), spins);
            Assert.Equal(spins == 1, Boost(run, TemporaryBoostType.FortuneWheel)["IS_ACTIVE"].AsBool);
            if (spins == 1)
                Assert.Contains(BottomTimer + "3h 59m", shown[2]);
            else
                Assert.DoesNotContain(BottomTimer, shown[2]);
        }

        [Fact]
        public void RespinAndAddHoursAreGrantedByAWatchedVideo()
        {
            using var run = new GameRun();
            Returning(run, ",\"HasEverUsedFortuneWheel_KEY\":[\"i\",\"1\"]");
            // The wheel boost has 3600 s left at multiplier 2, and the speed-up has none.
            run.PutCloudSnapshot("{\"COMMON_VARIABLES\":{" + Boosts(3600, 2, 0) + "}}", DateTime.UtcNow.AddMinutes(1));
            string output = run.Play("wait 1", OpenWheel, "wait 1", "show", "click respin3DButtonVisuals", "wait 7", "show",
                "click addHours3DButtonVisuals", "wait 2", "show");
            string[] shown = Shows(output);

            // The 3600 s bonus, shown a moment later, reads 0h 59m.
            Assert.Contains(BottomTimer + "0h 59m", shown[1]);
            Assert.Contains(Wheel + "respinHolder/addHours3DButtonVisuals/addHoursButtonText: +4 HOURS", shown[1]);
            // a respin spins the wheel again and lifts the bonus to the four hours of a spin; add hours adds four
            bool respun = output.Contains("Offers | action=FortuneWheelRespin | label=Collected");
            bool added = output.Contains("Offers | action=FortuneWheelAddHours | label=Collected");
            // Each collected offer matches one watched video.
            Assert.Equal((respun ? 1 : 0) + (added ? 1 : 0), Count(output, Watched));
            Assert.Contains(BottomTimer + (respun ? "3h 59m" : "0h 59m"), shown[2]);
            // Worked cases: respin and add hours give 7h 59m, add hours alone 4h 59m, respin alone
            // 3h 59m, and neither 0h 59m.
            Assert.Contains(BottomTimer + ((respun ? 3 : 0) + (added ? 4 : 0)) + "h 59m", shown[3]);
            Assert.InRange(Boost(run, TemporaryBoostType.FortuneWheel)["MULTIPLIER"].AsInt, 2, 4);
        }

        [Fact]
        public void TheDebugTimeSkipPaysTheSkippedDaysIncome()
        {
            using var run = new GameRun();
            Returning(run);
            // Buys the first building for 5 of the 50 starting cash, then presses the console's
            // 24-hour skip.
            run.Play("wait 1", "call BuildingVisualItem OnBuyButtonClicked",
                "call Prefabs/consoleCanvasPrefab/consoleHolder/tabContentsHolder/Gameplay OnClick24", "wait 1");

            double cash = JSONNode.Parse(run.Pref("CLOUD_DATA"))["COMMON_VARIABLES"]["CASH"].AsDouble;
            // 50 - 5 + 2.5 per second over 24 hours is 216045, with up to 10 seconds of play on
            // top, 216070.
            Assert.InRange(cash, 50 - 5 + 2.5 * 24 * 3600, 50 - 5 + 2.5 * (24 * 3600 + 10));
        }

        // A player of this device who accepted the EULA and finished the tutorial, with other saved values.
        internal static void Returning(GameRun run, string prefs = "")
        {
            // The prefs file is written before the first Play, so the run starts as this saved
            // player.
            Directory.CreateDirectory(run.DataFolder);
            File.WriteAllText(Path.Combine(run.DataFolder, "PlayerPrefs.json"),
                "{\"IsGDPRAccepted_KEY\":[\"i\",\"1\"],\"TUTORIAL_COMPLETED\":[\"i\",\"1\"]" + prefs + "}");
        }

        // The saved temporary boosts: the wheel's and the speed-up's.
        internal static string Boosts(double wheelSeconds, int wheelMultiplier, double speedUpSeconds)
        {
            // The wheel boost is entry 0 and the speed-up entry 1, the indices Boost(run, type)
            // reads by the type's value.
            return "\"TEMPORARY_BOOSTS_DATA\":[" + Boost(0, wheelSeconds, wheelMultiplier) + "," + Boost(1, speedUpSeconds, 1) + "]";
        }

        internal static string Boost(int id, double seconds, int multiplier)
        {
            // Boost(0, 3600, 2) gives
            // {"ID":"0","IS_ACTIVE":"True","TIME_LEFT":"3600","MULTIPLIER":"2"}: IS_ACTIVE is the
            // string form of seconds > 0.
            return "{\"ID\":\"" + id + "\",\"IS_ACTIVE\":\"" + (seconds > 0) + "\",\"TIME_LEFT\":\"" + seconds + "\",\"MULTIPLIER\":\"" + multiplier + "\"}";
        }

        internal static JSONNode Boost(GameRun run, TemporaryBoostType type)
        {
            return JSONNode.Parse(run.Pref("CLOUD_DATA"))["COMMON_VARIABLES"]["TEMPORARY_BOOSTS_DATA"][(int)type];
        }

        // What a run printed before its first show, up to each show, and after its last one.
        internal static string[] Shows(string output)
        {
            // The piece before the first show is kept at index 0, unlike in the settings tests'
            // helper.
            return output.Replace("\r", "").Split("> show\n");
        }

        internal static int Count(string text, string part)
        {
            // The part is escaped so characters such as | match literally.
            return Regex.Matches(text, Regex.Escape(part)).Count;
        }
    }

    // The speed-up clock and its popup, through the start (apart from the wheel's tests: it waits for the clock).
    public class SpeedUpTests
    {
        private const string Clock = "click speedUpManager/visualManager/holder";

        // The clock shows a minute after the start; its popup is free in the first era, then by video or for gems.
        [Fact]
        public void TheSpeedUpClockOffersTheTenfoldBoostFreeByVideoOrForGems()
        {
            // Three runs: a first-era player, and two who have seen the second world, hold 3 or 5
            // gems and have no active boosts.
            using var free = new GameRun();
            using var poor = new GameRun();
            using var rich = new GameRun();
            WheelTests.Returning(free);
            foreach (var (run, gems) in new[] { (poor, 3), (rich, 5) })
            {
                WheelTests.Returning(run);
                run.PutCloudSnapshot("{\"COMMON_VARIABLES\":{\"WAS_SECOND_WORLD_SEEN\":\"True\"," + WheelTests.Boosts(0, 1, 0) +
                    "},\"PREMIUM_CURRENCY_TRANSACTIONS\":[{\"GUID_KEY\":\"g\",\"AMOUNT_KEY\":\"" + gems + "\"}]}", DateTime.UtcNow.AddMinutes(1));
            }
            // (a later press, should the start have been slow, finds the popup already open and does nothing)
            string[] clock = { "wait 30", Clock, "wait 35", Clock, "wait 7", Clock, "wait 1", "show" };
            // The three runs play at the same time on thread-pool tasks; Result waits for each and
            // takes its output.
            var runs = new[]
            {
                Task.Run(() => free.Play(clock.Concat(new[] { "click SpeedUpPopup/freeButton", "wait 1", "show" }).ToArray())),
                Task.Run(() => poor.Play(clock.Concat(new[] { "click SpeedUpPopup/currencyButton", "wait 1", "show", "click SpeedUpPopup/videoButton", "wait 1", "show" }).ToArray())),
                Task.Run(() => rich.Play(clock.Concat(new[] { "click SpeedUpPopup/currencyButton", "wait 1", "show" }).ToArray()))
            };
            string[][] shown = runs.Select(t => WheelTests.Shows(t.Result)).ToArray();
            foreach (var output in shown)
            {
                // The press 30 s in finds no clock yet; by the press about 65 s in the popup is
                // open.
                Assert.Contains("error: no object speedUpManager/visualManager/holder", output[0]);
                Assert.Contains("popups: SpeedUpPopup", output[1]);
                Assert.Contains("SpeedUpPopup/descriptionText: Speed up your income x10 for 60 seconds!", output[1]);
            }

            Assert.Contains("SpeedUpPopup/freeButton/Text: CLAIM FOR FREE", shown[0][1]);
            Assert.DoesNotContain("currencyButtonText", shown[0][1]);
            AssertBoost(free, true);

            // too few gems: the gems button is refused and the popup stays; the video grants the boost if watched
            Assert.Contains("SpeedUpPopup/currencyButton/currencyButtonText: 5", shown[1][1]);
            Assert.Contains("popups: SpeedUpPopup", shown[1][2]);
            bool watched = shown[1][3].Contains("claimType=VideoAd");
            Assert.Equal(watched, shown[1][3].Contains(WheelTests.Watched));
            Assert.DoesNotContain("popups: SpeedUpPopup", shown[1][3]);
            AssertBoost(poor, watched);
            // Still 3 gems: the refused spend wrote no transaction.
            Assert.Equal(3, Gems(poor));

            Assert.Contains("claimType=PremiumCurrency | premiumCurrencyCost=5", shown[2][2]);
            AssertBoost(rich, true);
            // 5 - 5 = 0 gems after paying.
            Assert.Equal(0, Gems(rich));
        }

        private static void AssertBoost(GameRun run, bool active)
        {
            var boost = WheelTests.Boost(run, TemporaryBoostType.BoostCoins);
            Assert.Equal(active, boost["IS_ACTIVE"].AsBool);
            if (active)
            {
                Assert.Equal(10, boost["MULTIPLIER"].AsInt);
                // A 60-second boost of ×10, read back within 10 seconds of being granted.
                Assert.InRange(boost["TIME_LEFT"].AsDouble, 50, 60);
            }
        }

        private static int Gems(GameRun run)
        {
            var transactions = JSONNode.Parse(run.Pref("CLOUD_DATA"))["PREMIUM_CURRENCY_TRANSACTIONS"];
            // The gem total is the sum of every saved transaction's amount.
            return Enumerable.Range(0, transactions.Count).Sum(i => transactions[i]["AMOUNT_KEY"].AsInt);
        }
    }

    [Collection("Game state")]
    public class WheelRuleTests
    {
        [Fact]
        public void TheWheelStopsOnAPieceOfTheMultiplierDrawnByItsOdds()
        {
            var wheel = new GameObject("wheel").AddComponent<FortuneWheelController>();
            try
            {
                // Eight pieces: four ×2, three ×3 and one ×4.
                var pieces = new[] { 2, 3, 2, 4, 2, 3, 2, 3 }.Select(m =>
                {
                    var piece = new GameObject("piece").AddComponent<FortuneWheelPiece>();
                    typeof(FortuneWheelPiece).GetField("multiplier", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(piece, m);
                    piece.transform.SetParent(wheel.transform);
                    return piece;
                }).ToList();
                typeof(FortuneWheelController).GetField("fortuneWheelPieces", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(wheel, pieces);
                // FakeRandomElem returns a piece index and is reached through reflection because
                // it is non-public.
                var draw = typeof(FortuneWheelController).GetMethod("FakeRandomElem", BindingFlags.Instance | BindingFlags.NonPublic);

                const int draws = 8000;
                var drawn = Enumerable.Range(0, draws).Select(_ => (int)draw.Invoke(wheel, null)).ToList();
                // All eight indices come up across the 8000 draws.
                Assert.Equal(8, drawn.Distinct().Count());
                var share = drawn.GroupBy(i => pieces[i].Multiplier).ToDictionary(g => g.Key, g => g.Count() / (double)draws);
                // The ranges centre on 4/8, 3/8 and 1/8, the shares of the pieces bearing ×2, ×3
                // and ×4.
                Assert.InRange(share[2], 0.47, 0.53);
                Assert.InRange(share[3], 0.345, 0.405);
                Assert.InRange(share[4], 0.105, 0.145);
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(wheel.gameObject);
            }
        }

        [Fact]
        public void TheWheelAndSpeedUpBoostsAddToTheIncomeUntilTheirTimeRunsOut()
        {
            using var data = new GameData();
            var core = data.StartCore();
            data.Facade.CommonVariables.Cash = 5;
            // 5 cash buys the first building, whose income is 2.5 per second here.
            core.UIWriter.TryUpgradeBuilding(0);
            core.UIWriter.SetFortuneWheelMultiplier(3);
            core.UIWriter.SetFortuneWheelBonusTimeLeft(60);
            core.UIWriter.SetSpeedUpBonusTimeLeft(30);
            // 2.5 × (1 + 2 + 9) = 30: the base, the wheel's extra (3 − 1 = 2) and the speed-up's
            // extra (10 − 1 = 9).
            Assert.Equal(2.5 * (1 + 2 + 9), core.UIReader.GetTotalIncomes().Value, 6);

            // Moving the last income time an hour back makes the next frame pay that hour at once.
            data.Facade.CommonVariables.LastIncomeTime = LandaTia.UtcNow.AddHours(-1);
            Player.Frame();

            // The base pays for all 3600 s, the wheel's extra for its 60 s and the speed-up's
            // extra for its 30 s: 2.5 × (3600 + 120 + 270) = 9975, from the 0 left after buying.
            Assert.Equal(2.5 * (3600 + 60 * 2 + 30 * 9), data.Facade.CommonVariables.Cash, 0);
            Assert.False(core.UIReader.IsFortuneWheelBonusAvtive());
            Assert.Equal(0, core.UIReader.GetSpeedUpBonusTimeLeft());
            // Both boosts have ended, so the income is back to the base 2.5.
            Assert.Equal(2.5, core.UIReader.GetTotalIncomes().Value, 6);
        }
    }
}
