/*
 * Carries out the player's purchases and world moves against the economy: each action reads
 * progress and costs, returns quietly when it can't be afforded or allowed, writes the progress,
 * then raises CoreEvents, with OnTotalIncomesChanged last so listeners see the final state. Reader
 * and writer are the same CurrentCycleProgress in IdleCoreManager, so a write is visible to the
 * next read.
 */
using System;

namespace IdleCore
{
    /// <summary>
    /// The player's actions on the economy: each checks what it costs, changes the saved progress and reports it
    /// </summary>
    class UIWriterImpl : UIWriter
    {
        private readonly CurrentCycleProgressReader progressReader;
        private readonly CurrentCycleProgressWriter progressWriter;
        private readonly BuildingsEconomyReader buildingsEconomyReader;
        private readonly CoreEvents coreEvents;

        public UIWriterImpl(CurrentCycleProgressReader progressReader, CurrentCycleProgressWriter progressWriter, BuildingsEconomyReader buildingsEconomyReader, CoreEvents coreEvents)
        {
            this.progressReader = progressReader;
            this.progressWriter = progressWriter;
            this.buildingsEconomyReader = buildingsEconomyReader;
            this.coreEvents = coreEvents;
        }

        public void TryUpgradeBuilding(int buildingID, int count = 1)
        {
            int level = progressReader.GetBuildingLevel(buildingID);
            // The world's table comes from buildingID / 10, as in BuildingsEconomy: building 23 is
            // looked up in world 2's table.
            int levelsLeft = DBs.BuildingsEconomyDB(buildingID / 10).Buildings.Find(x => x.BuildingID == buildingID).EconomyInfo.Count - level;
            // Clamped to the levels left: at level 8 of 10, a request for 5 buys 2, costing
            // levels[8] plus levels[9]; at the last level count is 0 and nothing happens.
            count = Math.Min(count, levelsLeft);
            Cash cost = buildingsEconomyReader.GetBuildingUpgradeCost(buildingID, count);
            if (count <= 0 || !progressReader.GetCurrentCash().HasAmmount(cost))
                return;

            progressWriter.SpendCash(cost);
            progressWriter.SetBuildingLevel(buildingID, level + count);
            // A building at level 0 before the purchase was bought, not upgraded.
            if (level == 0)
                coreEvents.OnBuildingBought(buildingID);
            else
                coreEvents.OnBuildingUpgraded(buildingID);
            coreEvents.OnTotalIncomesChanged();
        }

        public void TryBuyUpgrade(Upgrade upgrade)
        {
            // The Upgrade object brings its own cost and current level; the purchase sets the
            // stored level to that level plus one.
            if (!progressReader.GetCurrentCash().HasAmmount(upgrade.NextLevelCost))
                return;

            progressWriter.SpendCash(upgrade.NextLevelCost);
            progressWriter.SetUpgradeLevel(upgrade.TargetID, upgrade.Type, upgrade.Level + 1);
            coreEvents.OnUpgradeBought(upgrade);
            coreEvents.OnTotalIncomesChanged();
        }

        /// <summary>
        /// Opens the next world for its unlock cost times costReduction (1, half with a video, 0 when free);
        /// the world LastWorldID is the coming one, only named
        /// </summary>
        public void TryGoToNextWorld(double costReduction)
        {
            int worldID = progressReader.GetCurrentWorldID();
            // Moving to index LastWorldID or beyond is refused: with LastWorldID 3, world 1 may
            // advance to 2 but world 2 stays.
            if (worldID + 1 >= DBs.CommonSettings.LastWorldID)
                return;
            // The unlock cost belongs to the current world's settings.
            Cash cost = (Cash)(DBs.CommonWorldSettings.WorldSettings[worldID].NextWorldUnlockCost * costReduction);
            if (!progressReader.GetCurrentCash().HasAmmount(cost))
                return;

            // The cost is only a threshold: StartNewCycle replaces the balance with StartCash, and
            // research and the cycle's income carry over.
            progressWriter.StartNewCycle(worldID + 1, false);
            DeviceData.FirstBuildingUpgradeAfterWorldAdvance = true;
            // World index 1 is the second world.
            if (worldID + 1 == 1)
                progressWriter.SetSecondWorldSeen();
            coreEvents.OnWorldReloaded(false, worldID + 1);
            coreEvents.OnTotalIncomesChanged();
        }

        /// <summary>
        /// Opens a world at no cost (the debug menu), at most the last playable one
        /// </summary>
        public void GoToWorld(int worldID)
        {
            // Clamped from above only, to the last playable world.
            worldID = Math.Min(worldID, DBs.CommonSettings.LastWorldID - 1);
            progressWriter.StartNewCycle(worldID, false);
            coreEvents.OnWorldReloaded(false, worldID);
            coreEvents.OnTotalIncomesChanged();
        }

        /// <summary>
        /// Starts over from the first world with the engineers the cycle earned
        /// </summary>
        public void TryResetWorld()
        {
            double engineers = progressReader.GetEngineersCountAfterReset();
            // Under a million earned this cycle yields 0 engineers, so no reset.
            if (engineers <= 0)
                return;

            // The count is read before StartNewCycle zeroes the cycle's income it comes from.
            progressWriter.AddEngineers(engineers);
            progressWriter.StartNewCycle(0, true);
            // The engineer count is passed as Cash.
            coreEvents.OnWorldReset((Cash)engineers);
            coreEvents.OnWorldReloaded(false, 0);
            coreEvents.OnTotalIncomesChanged();
        }

        public void ClaimDoubleUpVideoBonus(double income)
        {
            // Counted as earned, so it raises the cycle's income and the future engineer count
            // too.
            progressWriter.AddCurrentCash((Cash)income);
        }

        public void SetSpeedUpBonusTimeLeft(double timeLeft)
        {
            // BoostCoins always takes the configured SpeedUpMultiplier; the fortune wheel's comes
            // from SetFortuneWheelMultiplier.
            progressWriter.SetTemporaryBonusMultiplier((int)TemporaryBoostType.BoostCoins, DBs.CommonSettings.SpeedUpMultiplier);
            progressWriter.SetTemporaryBonus((int)TemporaryBoostType.BoostCoins, timeLeft);
            coreEvents.OnTotalIncomesChanged();
        }

        public void SetFortuneWheelBonusTimeLeft(double timeLeft)
        {
            progressWriter.SetTemporaryBonus((int)TemporaryBoostType.FortuneWheel, timeLeft);
            coreEvents.OnTotalIncomesChanged();
        }

        public void SetFortuneWheelMultiplier(int multiplier)
        {
            progressWriter.SetTemporaryBonusMultiplier((int)TemporaryBoostType.FortuneWheel, multiplier);
            coreEvents.OnTotalIncomesChanged();
        }

        public void TryBuyPremiumProduct(PremiumShopProduct type)
        {
            // Nothing changes unless the premium currency, at the product's remote-config cost, is
            // spent first.
            if (!PremiumCurrencyAccess.Instance.TrySpend(RV.RV.PremiumProductCost(type), type.ToString()))
                return;

            switch (type)
            {
                case PremiumShopProduct.ExtraEngineers:
                    // Grants as many engineers as a reset would now, without resetting.
                    progressWriter.AddEngineers(progressReader.GetEngineersCountAfterReset());
                    break;
                case PremiumShopProduct.PocketBooster:
                    progressWriter.SetPocketBoosterLevel(progressReader.GetPocketBoosterLevel() + 1);
                    break;
                case PremiumShopProduct.TimeSkipper:
                    // Skips the configured number of days through IncomeCalculator.OnTimeSkip.
                    IncomeCalculator.OnTimeSkip(TimeSpan.FromDays(RV.RV.TimeSkipperDaysToSkip));
                    break;
            }
            coreEvents.OnTotalIncomesChanged();
        }

        public void SetSecondWorldSeen()
        {
            progressWriter.SetSecondWorldSeen();
        }

        public void AddEngineers(double engineersToAdd)
        {
            progressWriter.AddEngineers(engineersToAdd);
            coreEvents.OnTotalIncomesChanged();
        }

        public void TrySkipVideoWithCurrency(PremiumCurrencyAccess.OfferWithPremiumCurrency type)
        {
            PremiumCurrencyAccess.Instance.TrySpend(RV.RV.VideoSkipPremiumCashCost, type.ToString());
        }
    }
}
