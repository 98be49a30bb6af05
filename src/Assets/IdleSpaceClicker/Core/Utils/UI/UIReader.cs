/*
 * Declares the queries the UI uses to read game state: cash and income, building levels, costs and
 * income timing, engineers, worlds, resets and bonus timers.
 */
using System.Collections.Generic;

namespace IdleCore
{
    public interface UIReader
    {
		int GetBuildingUpgradeBonus(int buildingID);

		Cash GetCurrentCash();

        /// <summary>
        /// The flag defaults to true, so callers get boosted totals unless they pass false.
        /// </summary>
        Cash GetTotalIncomes(bool withTemporaryBoosts = true);

		int GetBuildingLevel(int buildingID);
		
		/// <summary>
		/// Count defaults to 1, giving the cost of a single level.
		/// </summary>
		Cash GetBuildingUpgradeCost(int buildingID, int count = 1);
		
		Cash GetBuildingIncome(int buildingID);
        
		/// <summary>
		/// The level is passed in rather than looked up, so progress can be asked for any level.
		/// </summary>
		double GetBuildingIncomeNormalizedProgress(int buildingID, int buildingLevel);

		bool WasSecondWorldSeen();

		double GetBuildingIncomeTime(int buildingID, int buildingLevel);
        
        Cash GetCurrentSessionIncome();

        double GetCurrentEngineersCount();

        int GetCurrentWorldID();

        double GetEngineersCountAfterReset();

        List<Upgrade> GetNextNotUnlockedUpgrades();
        
        bool IsFortuneWheelBonusAvtive();
        
        int GetFortuneWheelMultiplier();

        int GetPocketBoosterLevel();
        
        double GetFortuneWheelBonusTimeleft();
        
        double GetSpeedUpBonusTimeLeft();
        
        int GetWorldFirstBuildingAvailableUpgradesCount();

		string GetCurrentBuildingsLevelInformation();

		int GetResetNumber();

        double GetSessionIncome();

        double GetUserMaxSessionIncome();
    }
}
