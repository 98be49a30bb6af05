/*
 * Declares the state-changing calls open to the UI, the counterpart of UIReader: building
 * upgrades, purchases, world travel and resets, bonus timers and engineers.
 */
namespace IdleCore
{
    public interface UIWriter
    {
        /// <summary>
        /// Count defaults to 1, matching the default of UIReader.GetBuildingUpgradeCost for the
        /// same building.
        /// </summary>
        void TryUpgradeBuilding(int buildingID, int count = 1);

		void TryBuyUpgrade(Upgrade upgrade);

        void TryGoToNextWorld(double costReduction);

        void GoToWorld(int worldID);

        void TryResetWorld();

        void ClaimDoubleUpVideoBonus(double income);

        void SetSpeedUpBonusTimeLeft(double timeLeft);

        void SetFortuneWheelBonusTimeLeft(double timeLeft);

        void SetFortuneWheelMultiplier(int multiplier);

        void TryBuyPremiumProduct(PremiumShopProduct type);

        void SetSecondWorldSeen();

        void AddEngineers(double engineersToAdd);

        void TrySkipVideoWithCurrency(PremiumCurrencyAccess.OfferWithPremiumCurrency type);
    }
}
