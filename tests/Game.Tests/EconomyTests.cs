/*
 * Checks the idle economy in process: the Cash type's short-scale text and arithmetic, building
 * purchases, offline pay with the comeback event, income multipliers, era advance with the world
 * reset, and the economy sheets' number parsing under a comma-decimal culture. Each core test
 * makes a fresh GameData, starts the IdleCoreManager with one frame, drives it through
 * core.UIWriter, and reads it back through core.UIReader and the facade's CommonVariables. Static
 * CoreEventsUnityImpl events are subscribed around a test and removed again in finally, so no
 * handler outlives its test.
 */
using System;
using System.Globalization;
using System.Linq;
using IdleCore;
using Xunit;

namespace Game.Tests
{
    [Collection("Game state")]
    public class EconomyTests
    {
        [Fact]
        public void CashIsWrittenInTheShortScale()
        {
            // 1234567 is 1.234567 M and shows as "1.23"; 999.999 shows as "999.99" rather than
            // rounding up to 1 K, so the value is cut at two decimals; trailing zeros go, so 1000
            // is "1" K; and 5e9 × 4 = 2e10 is "20" B.
            Assert.Equal(("1.23", "M"), Text(new Cash(1234567)));
            Assert.Equal(("999.99", ""), Text(new Cash(999.999)));
            Assert.Equal(("1", "K"), Text((Cash)1000));
            Assert.Equal(("20", "B"), Text((Cash)5e9 * 4));

            Cash cash = (Cash)10 + (Cash)5 - (Cash)3;
            Assert.True(cash == (Cash)12);
            Assert.True(cash.HasAmmount((Cash)12));
            // HasAmmount holds when the cash is equal to or above the amount: 12 covers 12 but not
            // 12.5.
            Assert.False(cash.HasAmmount((Cash)12.5));
        }

        private static (string, string) Text(Cash cash)
        {
            var text = cash.ValueAsString();
            return (text.value, text.suffix);
        }

        [Fact]
        public void BuildingsAreBoughtForTheirCostUpToTheirLastLevel()
        {
            using var data = new GameData();
            var core = data.StartCore();
            // -1 is no building ID, so a 0 here shows the bought event fired for building 0.
            int bought = -1;
            Action<int> onBought = id => bought = id;
            CoreEventsUnityImpl.OnBuildingBoughtAction += onBought;
            try
            {
                var variables = data.Facade.CommonVariables;
                // 4 is below the first level's cost of 5, so the purchase is refused and the level
                // stays 0.
                variables.Cash = 4;
                core.UIWriter.TryUpgradeBuilding(0);
                Assert.Equal(0, core.UIReader.GetBuildingLevel(0));

                variables.Cash = 100;
                // Two levels cost the first level's 5 plus the second's 5.75, i.e. 10.75.
                Cash twoLevels = core.UIReader.GetBuildingUpgradeCost(0, 2);
                Assert.Equal(5 + 5.75, twoLevels.Value, 6);
                core.UIWriter.TryUpgradeBuilding(0, 2);
                Assert.Equal(2, core.UIReader.GetBuildingLevel(0));
                // 100 - 10.75 = 89.25 is left after the two levels.
                Assert.Equal(100 - 10.75, variables.Cash, 6);
                Assert.Equal(0, bought);
                Assert.True(data.Facade.BuildingsProgressData[0].WasEverBought);

                // Far more cash than 50 levels need, so the level stops at the maximum, not at 52.
                variables.Cash = 1e9;
                core.UIWriter.TryUpgradeBuilding(0, 50);
                Assert.Equal(DBs.CommonSettings.MaxBuildingLevel, core.UIReader.GetBuildingLevel(0));
            }
            finally
            {
                CoreEventsUnityImpl.OnBuildingBoughtAction -= onBought;
            }
        }

        [Fact]
        public void OfflineTimeIsPaidOnReturnWithTheComeback()
        {
            using var data = new GameData();
            var core = data.StartCore();
            // Exactly the first level's cost, so cash is 0 after the purchase and level 1 pays 2.5
            // per second.
            data.Facade.CommonVariables.Cash = 5;
            core.UIWriter.TryUpgradeBuilding(0);
            double income = 0, seconds = 0;
            Action<double, double> onComeback = (i, s) => { income = i; seconds = s; };
            CoreEventsUnityImpl.OnComebackPopUpDisplayedAction += onComeback;
            try
            {
                // An hour of absence, paid on the next frame: 2.5 × 3600 = 9000.
                data.Facade.CommonVariables.LastIncomeTime = LandaTia.UtcNow.AddHours(-1);
                UnityEngine.Player.Frame();

                Assert.Equal(3600, seconds, 0);
                Assert.Equal(2.5 * 3600, income, 0);
                // Cash was 0, so it equals the paid 9000, and the session income counts the same
                // amount.
                Assert.Equal(2.5 * 3600, data.Facade.CommonVariables.Cash, 0);
                Assert.Equal(2.5 * 3600, core.UIReader.GetSessionIncome(), 0);
            }
            finally
            {
                CoreEventsUnityImpl.OnComebackPopUpDisplayedAction -= onComeback;
            }
        }

        [Fact]
        public void AnAbsenceIsPaidUpToThirtyDaysAndUsesUpTheBoosts()
        {
            using var data = new GameData();
            var core = data.StartCore();
            data.Facade.CommonVariables.Cash = 5;
            core.UIWriter.TryUpgradeBuilding(0);
            // 60 seconds of the speed-up, which runs income at 10×.
            core.UIWriter.SetSpeedUpBonusTimeLeft(60);
            data.Facade.CommonVariables.LastIncomeTime = LandaTia.UtcNow.AddDays(-40);
            UnityEngine.Player.Frame();

            // The 40 days are cut to 30 (2,592,000 s), and the 60 boosted seconds add 9 × 60 more:
            // 2.5 × 2,592,540 = 6,481,350.
            Assert.Equal(2.5 * (TimeSpan.FromDays(30).TotalSeconds + 60 * 9), data.Facade.CommonVariables.Cash, 0);
            Assert.False(data.Facade.CommonVariables.TemporaryBoostsData[(int)TemporaryBoostType.BoostCoins].IsActive);
        }

        [Fact]
        public void ResearchSpeedUpAndEngineersRaiseTheIncome()
        {
            using var data = new GameData();
            var core = data.StartCore();
            data.Facade.CommonVariables.Cash = 1e6;
            core.UIWriter.TryUpgradeBuilding(0);
            // One level of building 0 alone gives 2.5 income.
            Assert.Equal(2.5, core.UIReader.GetTotalIncomes().Value, 6);

            var research = core.UIReader.GetNextNotUnlockedUpgrades();
            // The research list comes in ascending order of next-level cost.
            Assert.Equal(research.Select(x => x.NextLevelCost.Value).OrderBy(x => x), research.Select(x => x.NextLevelCost.Value));
            core.UIWriter.TryBuyUpgrade(research.First(x => x.TargetID == 0));
            // Building 0's research raises its income by 1.5×, from 2.5 to 3.75.
            Assert.Equal(2.5 * 1.5, core.UIReader.GetTotalIncomes().Value, 6);
            Assert.Equal(1, core.UIReader.GetNextNotUnlockedUpgrades().First(x => x.TargetID == 0).Level);

            core.UIWriter.SetSpeedUpBonusTimeLeft(60);
            // The speed-up makes it 37.5; passing false leaves temporary boosts out and gives
            // 3.75.
            Assert.Equal(2.5 * 1.5 * 10, core.UIReader.GetTotalIncomes().Value, 6);
            Assert.Equal(2.5 * 1.5, core.UIReader.GetTotalIncomes(false).Value, 6);

            core.UIWriter.AddEngineers(20);
            // 20 engineers double the income without boosts, to 7.5.
            Assert.Equal(2.5 * 1.5 * 2, core.UIReader.GetTotalIncomes(false).Value, 6);
        }

        [Fact]
        public void TheNextEraAndTheResetStartANewCycle()
        {
            using var data = new GameData();
            var core = data.StartCore();
            var variables = data.Facade.CommonVariables;
            // One short of 1e7, which at a price factor of 1 is too little but at 0.5 is enough.
            variables.Cash = 1e7 - 1;
            core.UIWriter.TryGoToNextWorld(1);
            Assert.Equal(0, core.UIReader.GetCurrentWorldID());

            core.UIWriter.TryGoToNextWorld(0.5);
            Assert.Equal(1, core.UIReader.GetCurrentWorldID());
            Assert.Equal(1, CachedPlayerData.WorldID);
            Assert.True(core.UIReader.WasSecondWorldSeen());
            // The advance replaces the cash with the start cash.
            Assert.Equal(DBs.CommonSettings.StartCash, variables.Cash);

            // With no session income the reset is refused and the world stays 1.
            core.UIWriter.TryResetWorld();
            Assert.Equal(1, core.UIReader.GetCurrentWorldID());

            variables.SessionIncome = 9e6;
            // A session income of 9e6 gives 3 engineers at reset, which then returns to world 0
            // and clears the session income.
            Assert.Equal(3, core.UIReader.GetEngineersCountAfterReset());
            core.UIWriter.TryResetWorld();
            Assert.Equal(0, core.UIReader.GetCurrentWorldID());
            Assert.Equal(3, core.UIReader.GetCurrentEngineersCount());
            Assert.Equal(2, core.UIReader.GetResetNumber());
            Assert.Equal(0, core.UIReader.GetSessionIncome());
        }

        [Fact]
        public void TheEconomySheetsReadDotDecimalsOnACommaLocaleDevice()
        {
            var culture = CultureInfo.CurrentCulture;
            // In de-DE ',' is the decimal mark, so this checks the sheets are read as dot-decimals
            // whatever the device's culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var buildings = UnityEngine.ScriptableObject.CreateInstance<BuildingsEconomyDB>();
                var sheet = new string[5, 5];
                (sheet[0, 1], sheet[1, 1], sheet[2, 1]) = ("2.5", "1,000.25", "0.5");
                buildings.AddElemToList(sheet, 1);
                var level = buildings.Buildings[0].EconomyInfo[0];
                Assert.Equal((2.5, 1000.25, 0.5), (level.Income, level.Cost, level.Time));

                var upgrades = UnityEngine.ScriptableObject.CreateInstance<UpgradesEconomyDB>();
                var costs = new string[4, 3];
                (costs[0, 1], costs[1, 1], costs[3, 1]) = ("u2", "b1", "12.5");
                upgrades.AddElemToList(costs, 0);
                Assert.Equal(12.5, upgrades.UpgradesInfo[0].Costs[0]);

                Assert.Equal(new[] { 0.5f, 1.25f }, CommonMethods.GetFloatList("0.5;1.25", ';'));
                Assert.Equal(0.25f, "Jet:0.25".SplitToObjectWithProbabilities<string, float>(';', ':')[0].probability);
            }
            finally
            {
                // CurrentCulture is restored even on failure, so later tests are not left parsing
                // in de-DE.
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
