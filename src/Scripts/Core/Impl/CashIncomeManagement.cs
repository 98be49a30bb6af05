using System;

namespace IdleCore
{
    /// <summary>
    /// What the income calculation reads and writes: cash, the buildings' production progress and the temporary boosts
    /// </summary>
    interface CashIncomeManagement
    {
        DateTime GetLastTimeIncomeCalculated();
        void SetLastTimeIncomeCalculated(DateTime time);
        bool IsTemporaryBonusActive(int id);
        double GetTemporaryBonusTimeLeft(int id);
        void SetTemporaryBonusActive(int id, bool active);
        void SetTemporaryBonusTimeLeft(int id, double timeLeft);
        double GetTemporaryBonusMultiplier(int id);
        double GetBuildingIncomeProgress(int buildingID);
        void SetBuildingIncomeProgress(int buildingID, double progress);
        void AddCurrentCash(Cash cash);
    }
}
