using System;

namespace IdleCore
{
    /// <summary>
    /// What the core reports to the game: world loads, purchases, income changes, comebacks and resets
    /// </summary>
    public interface CoreEvents
    {
        void OnWorldReloaded(bool isFirstLoad, int worldID);
        void OnUpgradeBought(Upgrade upgrade);
        void OnBuildingBought(int buildingID);
        void OnBuildingUpgraded(int buildingID);
        void OnTotalIncomesChanged();
        void OnComebackPopUpDisplayed(double income, double time);
        void OnWorldReset(Cash cash);
        void OnOfflineCalculation(DateTime currentTime);
        void OnMultiBuyMultiplierChanged();
    }
}
