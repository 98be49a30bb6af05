/*
 * Gives the UI a single read-only access point over three readers: current cycle progress,
 * building economy and upgrades. Most methods pass their call straight to one of those readers
 * with the same arguments. A few add a small rule of their own: they fix temporary-bonus slot
 * numbers, map a world to the building ID used for its first-building query, or turn upgrade
 * levels into a whole-number bonus. It keeps no state beyond the three reader references set in
 * the constructor.
 */
using System.Collections.Generic;

namespace IdleCore
{
    class UIReaderImpl : UIReader
    {
        CurrentCycleProgressReader currentCycleProgressReader; 
        BuildingsEconomyReader buildingsEconomyReader;
        UpgradesReader upgradesReader;

        public UIReaderImpl(CurrentCycleProgressReader currentCycleProgressReader, BuildingsEconomyReader buildingsEconomyReader, UpgradesReader upgradesReader)
        {
            this.currentCycleProgressReader = currentCycleProgressReader;
            this.buildingsEconomyReader = buildingsEconomyReader;
            this.upgradesReader = upgradesReader;
        }

        public Cash GetCurrentCash()
        {
            return currentCycleProgressReader.GetCurrentCash();
        }

        public Cash GetTotalIncomes(bool withTemporaryBoosts = true)
        {
            return buildingsEconomyReader.GetTotalIncomes(withTemporaryBoosts);
        }

        public int GetBuildingLevel(int buildingID)
        {
            return currentCycleProgressReader.GetBuildingLevel(buildingID);
        }

        public Cash GetBuildingUpgradeCost(int buildingID, int count = 1)
        {
            return buildingsEconomyReader.GetBuildingUpgradeCost(buildingID, count);
        }

        public Cash GetBuildingIncome(int buildingID)
        {
            // Always asks for the income with the true flag, so the UI shows the same figure that
            // the short-span income path credits.
            return buildingsEconomyReader.GetBuildingIncome(buildingID, true);
        }

        public double GetBuildingIncomeNormalizedProgress(int buildingID, int buildingLevel)
        {
            return buildingsEconomyReader.GetBuildingIncomeNormalizedProgress(buildingID, buildingLevel);
        }

        public double GetBuildingIncomeTime(int buildingID, int buildingLevel)
        {
            return buildingsEconomyReader.GetBuildingIncomeRequiredTime(buildingID, buildingLevel);
        }

        public Cash GetCurrentSessionIncome()
        {
            return currentCycleProgressReader.GetCurrentSessionIncome();
        }

        public double GetCurrentEngineersCount()
        {
            return currentCycleProgressReader.GetCurrentEngineersCount();
        }

        public int GetCurrentWorldID()
        {
            return currentCycleProgressReader.GetCurrentWorldID();
        }

        public double GetEngineersCountAfterReset()
        {
            return currentCycleProgressReader.GetEngineersCountAfterReset();
        }

        public List<Upgrade> GetNextNotUnlockedUpgrades()
        {
            return upgradesReader.GetNextNotUnlockedUpgrades();
        }

        public bool IsFortuneWheelBonusAvtive()
        {
            // The fortune wheel methods all read temporary-bonus slot 0.
            return currentCycleProgressReader.IsTemporaryBonusActive(0);
        }

        public int GetFortuneWheelMultiplier()
        {
            return currentCycleProgressReader.GetTemporaryBonusMultiplier(0);
        }

        public double GetFortuneWheelBonusTimeleft()
        {
            return currentCycleProgressReader.GetTemporaryBonusTimeLeft(0);
        }

        public double GetSpeedUpBonusTimeLeft()
        {
            // Reads temporary-bonus slot 1, a different slot from the fortune wheel methods.
            return currentCycleProgressReader.GetTemporaryBonusTimeLeft(1);
        }

        public int GetPocketBoosterLevel()
        {
            return currentCycleProgressReader.GetPocketBoosterLevel();
        }

        /// <summary>
        /// World 0 always reports 1 without querying the economy reader.
        /// </summary>
        public int GetWorldFirstBuildingAvailableUpgradesCount()
        {
            int world = GetCurrentWorldID();

            if (world == 0) {
                return 1;
            }

            // Building IDs are taken as world times ten, so world 2 queries building 20.
            return buildingsEconomyReader.GetBuildingAvailableUpgradesCount(world * 10);
        }

        public string GetCurrentBuildingsLevelInformation()
        {
            return currentCycleProgressReader.GetCurrentBuildingsLevelInformation();
        }

        /// <summary>
        /// Adds the levels of both upgrade types, scaled by the shared upgrade multiplier, as whole
        /// percentage points.
        /// </summary>
        public int GetBuildingUpgradeBonus(int buildingID)
        {
            int upgradeBonus = 0;

            // Each term is truncated to an int separately. Levels 2 and 1 with a multiplier of 0.5
            // give 100 + 50 = 150.
            upgradeBonus += (int)(currentCycleProgressReader.GetUpgradeLevel(buildingID, UpgradeType.BuildingIncomeUpgrade) * DBs.CommonSettings.UpgradeMultiplier * 100);
            upgradeBonus += (int)(currentCycleProgressReader.GetUpgradeLevel(buildingID, UpgradeType.CashIncomeUpgrade) * DBs.CommonSettings.UpgradeMultiplier * 100);

            return upgradeBonus;
        }

        public int GetResetNumber()
        {
            return currentCycleProgressReader.GetResetNumber();
        }

        public bool WasSecondWorldSeen()
        {
            return currentCycleProgressReader.WasSecondWorldSeen();
        }

        public double GetSessionIncome()
        {
            return currentCycleProgressReader.GetSessionIncome();
        }

        public double GetUserMaxSessionIncome()
        {
            return currentCycleProgressReader.GetUserMaxSessionIncome();
        }
    }
}
