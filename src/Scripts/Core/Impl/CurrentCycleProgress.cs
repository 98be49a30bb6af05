/*
 * Serves the core's read, write and income interfaces over one saved progress: common variables,
 * per-building progress and research records all live in StoredData.CloudData and are reached anew
 * on each call, so every change lands in the saved data at once. IdleCoreManager hands this single
 * object to the economy, the UI writer and the income calculator, which therefore share its state.
 * Building levels are read through CachedPlayerData while SetBuildingLevel writes the saved
 * building entry.
 */
using System;
using System.Linq;

namespace IdleCore
{
    /// <summary>
    /// The player's progress as the core reads and changes it, kept in the saved CommonVariables,
    /// buildings' and research progress data
    /// </summary>
    class CurrentCycleProgress : CurrentCycleProgressReader, CurrentCycleProgressWriter, CashIncomeManagement, UpgradesManagement
    {
        // A reset pays one engineer for the first million earned in the cycle, the square root of the millions in all
        private const double INCOME_PER_ENGINEER = 1000000;

        /// <summary>
        /// Looked up on each access rather than held, so a replaced CloudData is picked up.
        /// </summary>
        private static CommonVariables Variables => StoredData.CloudData.CommonVariables;
        private static TemporaryBoostData Boost(int id) => Variables.TemporaryBoostsData[id];
        /// <summary>
        /// Indexed by the building ID itself, not by a position in the world's table.
        /// </summary>
        private static BuildingProgressData Building(int buildingID) => StoredData.CloudData.BuildingsProgressData[buildingID];

        private static UpgradeProgressData FindUpgrade(int targetID, UpgradeType type)
        {
            // Research is a flat list of records keyed by target and type; null means none bought.
            return StoredData.CloudData.UpgradesProgressData.FirstOrDefault(x => x.TargetID == targetID && x.UpgradeType == type);
        }

        #region CurrentCycleProgressReader
        public Cash GetCurrentCash() => Variables.Cash;
        public int GetBuildingLevel(int buildingID) => CachedPlayerData.GetBuildingLevel(buildingID);
        public Cash GetCurrentSessionIncome() => Variables.SessionIncome;
        public double GetCurrentEngineersCount() => Variables.Engineers;
        public int GetCurrentWorldID() => Variables.WorldID;
        /// <summary>
        /// Millions earned this cycle, square-rooted and floored: 4,000,000 gives 2, 3,500,000
        /// gives 1.87 then 1, and anything under a million gives 0.
        /// </summary>
        public double GetEngineersCountAfterReset() => Math.Floor(Math.Sqrt(Variables.SessionIncome / INCOME_PER_ENGINEER));
        public bool IsTemporaryBonusActive(int id) => Boost(id).IsActive;
        /// <summary>
        /// Multipliers are stored as whole numbers; the CashIncomeManagement view returns the same
        /// value as a double.
        /// </summary>
        public int GetTemporaryBonusMultiplier(int id) => Boost(id).Multiplier;
        public double GetTemporaryBonusTimeLeft(int id) => Boost(id).TimeLeft;
        public int GetPocketBoosterLevel() => Variables.PocketBoosterLevel;
        /// <summary>
        /// No record yet reads as level 0.
        /// </summary>
        public int GetUpgradeLevel(int targetID, UpgradeType type) => FindUpgrade(targetID, type)?.UpgradeLevel ?? 0;
        public int GetResetNumber() => Variables.ResetNumber;
        public bool WasSecondWorldSeen() => Variables.WasSecondWorldSeen;
        public double GetSessionIncome() => Variables.SessionIncome;
        public double GetUserMaxSessionIncome() => Variables.UserMaxSessionIncome;

        /// <summary>
        /// The levels of the current world's buildings, e.g. "5,3,0,0"
        /// </summary>
        public string GetCurrentBuildingsLevelInformation()
        {
            var buildings = DBs.BuildingsEconomyDB(Variables.WorldID).Buildings;
            return string.Join(",", buildings.Select(x => GetBuildingLevel(x.BuildingID)));
        }
        #endregion

        #region CurrentCycleProgressWriter
        public void SpendCash(Cash cash)
        {
            // The balance isn't checked here; the UIWriterImpl paths that spend test HasAmmount
            // first.
            Variables.Cash -= cash.Value;
        }

        public void AddCurrentCash(Cash cash)
        {
            // Earnings raise the balance, the cycle's income and the all-time best; spending
            // lowers only the balance, so engineers follow what was earned, not what is held.
            Variables.Cash += cash.Value;
            Variables.SessionIncome += cash.Value;
            if (Variables.SessionIncome > Variables.UserMaxSessionIncome)
                Variables.UserMaxSessionIncome = Variables.SessionIncome;
        }

        public void SetBuildingLevel(int buildingID, int level)
        {
            Building(buildingID).Level = level;
            // WasEverBought only ever turns on; StartNewCycle zeroes Level but leaves it set.
            if (level > 0 && !Building(buildingID).WasEverBought)
                Building(buildingID).WasEverBought = true;
        }

        public void SetUpgradeLevel(int targetID, UpgradeType type, int level)
        {
            var upgrade = FindUpgrade(targetID, type);
            // The first purchase of a research creates its record and adds it to the saved list
            // before the level is set.
            if (upgrade == null)
            {
                upgrade = new UpgradeProgressData();
                StoredData.CloudData.UpgradesProgressData.Add(upgrade);
                upgrade.TargetID = targetID;
                upgrade.UpgradeType = type;
            }
            upgrade.UpgradeLevel = level;
        }

        public void AddEngineers(double engineers)
        {
            Variables.Engineers += engineers;
        }

        public void SetPocketBoosterLevel(int level)
        {
            Variables.PocketBoosterLevel = level;
        }

        public void SetSecondWorldSeen()
        {
            Variables.WasSecondWorldSeen = true;
        }

        public void SetTemporaryBonus(int id, double timeLeft)
        {
            Boost(id).TimeLeft = timeLeft;
            // Active exactly while time is left; zero or negative time switches the boost off.
            Boost(id).IsActive = timeLeft > 0;
        }

        public void SetTemporaryBonusMultiplier(int id, int multiplier)
        {
            Boost(id).Multiplier = multiplier;
        }

        /// <summary>
        /// A new cycle in a world: the start cash and no building; a reset also clears the research and the cycle's income
        /// </summary>
        public void StartNewCycle(int worldID, bool isReset)
        {
            Variables.WorldID = worldID;
            Variables.Cash = DBs.CommonSettings.StartCash;
            foreach (var building in StoredData.CloudData.BuildingsProgressData)
            {
                if (building.Level != 0)
                    building.Level = 0;
                if (building.IncomeProgress != 0)
                    building.IncomeProgress = 0;
            }

            // A world advance keeps research, the cycle's income and the reset count; a reset
            // clears research, zeroes the cycle's income and counts itself. Engineers and the best
            // income are kept in both.
            if (isReset)
            {
                StoredData.CloudData.UpgradesProgressData.Clear();
                Variables.SessionIncome = 0;
                Variables.ResetNumber += 1;
            }
        }
        #endregion

        #region CashIncomeManagement
        /// <summary>
        /// The time income was last worked out, as the income calculator stores it.
        /// </summary>
        public DateTime GetLastTimeIncomeCalculated() => Variables.LastIncomeTime;
        public void SetLastTimeIncomeCalculated(DateTime time) => Variables.LastIncomeTime = time;
        public void SetTemporaryBonusActive(int id, bool active) => Boost(id).IsActive = active;
        public void SetTemporaryBonusTimeLeft(int id, double timeLeft) => Boost(id).TimeLeft = timeLeft;
        /// <summary>
        /// Explicit implementation because both interfaces declare this name with different return
        /// types.
        /// </summary>
        double CashIncomeManagement.GetTemporaryBonusMultiplier(int id) => Boost(id).Multiplier;
        public double GetBuildingIncomeProgress(int buildingID) => Building(buildingID).IncomeProgress;
        public void SetBuildingIncomeProgress(int buildingID, double progress) => Building(buildingID).IncomeProgress = progress;
        #endregion
    }
}
