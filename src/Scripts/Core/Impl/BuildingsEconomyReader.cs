namespace IdleCore
{
    /// <summary>
    /// The buildings' costs, incomes and production times, from the world's economy table and the player's bonuses
    /// </summary>
    interface BuildingsEconomyReader
    {
        double GetBuildingIncomeRequiredTime(int buildingID, int buildingLevel);
        Cash GetBuildingIncome(int buildingID, bool withTemporaryBoosts);
        Cash GetTotalIncomes(bool withTemporaryBoosts);
        Cash GetBuildingUpgradeCost(int buildingID, int count);
        double GetBuildingIncomeNormalizedProgress(int buildingID, int buildingLevel);
        int GetBuildingAvailableUpgradesCount(int buildingID);
    }
}
