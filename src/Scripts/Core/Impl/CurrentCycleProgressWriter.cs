/*
 * The write side of the progress, implemented by CurrentCycleProgress; UIWriterImpl calls it after
 * its own cost checks, and StartNewCycle's isReset decides whether research and the cycle's income
 * survive.
 */
namespace IdleCore
{
    /// <summary>
    /// The changes the player's actions make to the saved progress
    /// </summary>
    interface CurrentCycleProgressWriter
    {
        void SpendCash(Cash cash);
        void AddCurrentCash(Cash cash);
        void SetBuildingLevel(int buildingID, int level);
        void SetUpgradeLevel(int targetID, UpgradeType type, int level);
        void AddEngineers(double engineers);
        void SetPocketBoosterLevel(int level);
        void SetSecondWorldSeen();
        void SetTemporaryBonus(int id, double timeLeft);
        void SetTemporaryBonusMultiplier(int id, int multiplier);
        void StartNewCycle(int worldID, bool isReset);
    }
}
