namespace IdleCore
{
    /// <summary>
    /// The saved progress of the current cycle (since the last reset), as the core reads it
    /// </summary>
    interface CurrentCycleProgressReader
    {
        Cash GetCurrentCash();
        int GetBuildingLevel(int buildingID);
        Cash GetCurrentSessionIncome();
        double GetCurrentEngineersCount();
        int GetCurrentWorldID();
        double GetEngineersCountAfterReset();
        bool IsTemporaryBonusActive(int id);
        int GetTemporaryBonusMultiplier(int id);
        double GetTemporaryBonusTimeLeft(int id);
        int GetPocketBoosterLevel();
        string GetCurrentBuildingsLevelInformation();
        int GetUpgradeLevel(int targetID, UpgradeType type);
        int GetResetNumber();
        bool WasSecondWorldSeen();
        double GetSessionIncome();
        double GetUserMaxSessionIncome();
    }
}
