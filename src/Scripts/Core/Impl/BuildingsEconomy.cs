using System;
using System.Collections.Generic;
using System.Linq;

namespace IdleCore
{
    /// <summary>
    /// The buildings' economy. A building's table in BuildingsEconomyDB holds one entry per level: the cost of
    /// reaching it, and the income and the production time at it; the table's length is the building's last level.
    /// The income grows with the building's research (UpgradeMultiplier a level), the engineers (BonusPerEngineer
    /// each), the pocket booster (x2 a level) and the active temporary boosts (each adds its multiplier less one);
    /// each speed-boost level reached (BuildingsIncomeSpeedBoostsLevels) halves the production time, down to IncomeTimeCap.
    /// </summary>
    class BuildingsEconomy : BuildingsEconomyReader, EconomyDefinitions
    {
        private readonly CurrentCycleProgressReader progress;
        private readonly CashIncomeManagement incomes;

        public BuildingsEconomy(CurrentCycleProgressReader progress, CashIncomeManagement incomes)
        {
            this.progress = progress;
            this.incomes = incomes;
        }

        private static List<BuildingLevelInfo> Levels(int buildingID)
        {
            return DBs.BuildingsEconomyDB(buildingID / 10).Buildings.First(x => x.BuildingID == buildingID).EconomyInfo;
        }

        private static BuildingLevelInfo LevelInfo(int buildingID, int level)
        {
            var levels = Levels(buildingID);
            return levels[Math.Max(0, Math.Min(level, levels.Count) - 1)];
        }

        public double GetBuildingIncomeRequiredTime(int buildingID, int buildingLevel)
        {
            int speedBoosts = DBs.CommonSettings.BuildingsIncomeSpeedBoostsLevels.Count(x => x <= buildingLevel);
            double time = LevelInfo(buildingID, buildingLevel).Time / Math.Pow(2, speedBoosts);
            return Math.Max(time, DBs.CommonSettings.IncomeTimeCap);
        }

        public Cash GetBuildingIncome(int buildingID, bool withTemporaryBoosts)
        {
            int level = progress.GetBuildingLevel(buildingID);
            if (level <= 0)
                return (Cash)0;

            var settings = DBs.CommonSettings;
            int researchLevels = progress.GetUpgradeLevel(buildingID, UpgradeType.BuildingIncomeUpgrade) + progress.GetUpgradeLevel(buildingID, UpgradeType.CashIncomeUpgrade);
            double income = LevelInfo(buildingID, level).Income
                * (1 + researchLevels * settings.UpgradeMultiplier)
                * (1 + progress.GetCurrentEngineersCount() * settings.BonusPerEngineer)
                * Math.Pow(2, progress.GetPocketBoosterLevel());

            if (withTemporaryBoosts)
                income *= GetTemporaryBoostsMultiplier();

            return (Cash)income;
        }

        private double GetTemporaryBoostsMultiplier()
        {
            double multiplier = 1;
            for (int i = 0; i < CoreConstants.TEMPORARY_BOOSTS_COUNT; i++)
            {
                if (progress.IsTemporaryBonusActive(i))
                    multiplier += progress.GetTemporaryBonusMultiplier(i) - 1;
            }
            return multiplier;
        }

        /// <summary>
        /// The income per second of the current world's buildings
        /// </summary>
        public Cash GetTotalIncomes(bool withTemporaryBoosts)
        {
            Cash total = (Cash)0;
            foreach (var building in DBs.BuildingsEconomyDB(progress.GetCurrentWorldID()).Buildings)
            {
                int level = progress.GetBuildingLevel(building.BuildingID);
                if (level > 0)
                    total += GetBuildingIncome(building.BuildingID, withTemporaryBoosts) * (1 / GetBuildingIncomeRequiredTime(building.BuildingID, level));
            }
            return total;
        }

        /// <summary>
        /// The cost of the next count levels, or of those left up to the last level
        /// </summary>
        public Cash GetBuildingUpgradeCost(int buildingID, int count)
        {
            var levels = Levels(buildingID);
            int level = progress.GetBuildingLevel(buildingID);
            double cost = 0;
            for (int i = level; i < Math.Min(level + count, levels.Count); i++)
            {
                cost += levels[i].Cost;
            }
            return (Cash)cost;
        }

        public double GetBuildingIncomeNormalizedProgress(int buildingID, int buildingLevel)
        {
            double normalized = incomes.GetBuildingIncomeProgress(buildingID) / GetBuildingIncomeRequiredTime(buildingID, buildingLevel);
            return Math.Max(0, Math.Min(1, normalized));
        }

        /// <summary>
        /// How many levels the current cash buys, one after the other
        /// </summary>
        public int GetBuildingAvailableUpgradesCount(int buildingID)
        {
            var levels = Levels(buildingID);
            double cash = progress.GetCurrentCash().Value;
            int count = 0;
            for (int i = progress.GetBuildingLevel(buildingID); i < levels.Count && levels[i].Cost <= cash; i++)
            {
                cash -= levels[i].Cost;
                count++;
            }
            return count;
        }
    }
}
