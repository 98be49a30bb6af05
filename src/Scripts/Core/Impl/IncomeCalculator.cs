/*
 * Advances idle income by the time elapsed since the last recorded calculation, plus any pending
 * skip time. CalculationChooser measures that span and picks a path: spans under one second go
 * through InvokeCalculation, and longer ones go through InvokeOfflineCalculation. Both paths
 * shorten active temporary boosts, move each owned building's production progress forward, credit
 * the cash produced and record the new calculation time. Skip time comes in through the static
 * OnTimeSkip delegate, is held in timeToSkipInSeconds and is cleared once a calculation consumes
 * it.
 */
using System;

namespace IdleCore
{
    class IncomeCalculator : IncomeCalculatorTimeInvoker
    {
        /// <summary>
        /// Static and shared by all instances. Each constructed calculator subscribes itself, so
        /// invoking OnTimeSkip sets the pending skip on every live calculator.
        /// </summary>
        public static Action<TimeSpan> OnTimeSkip = (TimeSpan timespan) => { };

        private CashIncomeManagement cashIncomeManagement;
        private BuildingsEconomyReader buildingsEconomyReader;

        /// <summary>
        /// Pending skip time that is added to the next span. The calculation paths that use it
        /// reset it to zero.
        /// </summary>
        private double timeToSkipInSeconds = 0;

        public IncomeCalculator(CashIncomeManagement cashIncomeManagement, BuildingsEconomyReader buildingsEconomyReader)
        {
            this.cashIncomeManagement = cashIncomeManagement;
            this.buildingsEconomyReader = buildingsEconomyReader;
            OnTimeSkip += OnTimeSkipAction;
        }

        /// <summary>
        /// Every path except the sub-0.04 second case moves the last-calculated time to
        /// currentTime, so the next call measures only the new span.
        /// </summary>
        public void CalculationChooser(DateTime currentTime)
        {
            double timeSpanSinceLastCalculation = (currentTime - cashIncomeManagement.GetLastTimeIncomeCalculated()).TotalSeconds;
            double secondsBetweenCalucaltions = timeSpanSinceLastCalculation + timeToSkipInSeconds;
            // A negative span, for example when the clock moved backwards, produces no income and
            // only re-anchors the last-calculated time.
            if (secondsBetweenCalucaltions < 0) {
                secondsBetweenCalucaltions = 0;
                cashIncomeManagement.SetLastTimeIncomeCalculated(currentTime);
                return;
            }

            // Caps the credited span at 30 days. A 45-day absence pays out as 2,592,000 seconds.
            if (TimeSpan.FromSeconds(secondsBetweenCalucaltions).TotalDays > 30) {
                secondsBetweenCalucaltions = TimeSpan.FromDays(30).TotalSeconds;
            }

            if (secondsBetweenCalucaltions < 1) {
                InvokeCalculation(secondsBetweenCalucaltions, currentTime);
                return;
            }

            // A real absence longer than ten minutes, with no skip pending, raises the comeback
            // flag so the offline path can show its pop-up.
            if (secondsBetweenCalucaltions > 600 && timeToSkipInSeconds == 0) {
                DeviceData.ApplicationComeback = true;
            }
            InvokeOfflineCalculation(secondsBetweenCalucaltions, currentTime, timeSpanSinceLastCalculation);
        }

        ~IncomeCalculator()
        {
            OnTimeSkip -= OnTimeSkipAction;
        }

        private void OnTimeSkipAction(TimeSpan timespan)
        {
            timeToSkipInSeconds = timespan.TotalSeconds;
        }

        /// <summary>
        /// Handles short spans, as in frame-by-frame updates.
        /// </summary>
        private void InvokeCalculation(double secondsBetweenCalucaltions, DateTime currentTime)
        {
            // Returns before the last-calculated time is updated, so spans this small build up
            // until a later call passes the threshold.
            if (secondsBetweenCalucaltions <= 0.04f) {
                return;
            }

            for (int i = 0; i < CoreConstants.TEMPORARY_BOOSTS_COUNT; i++) {
                if (cashIncomeManagement.IsTemporaryBonusActive(i)) {
                    // A boost whose remaining time is used up within this span is switched off
                    // entirely, and listeners are told that total income has changed.
                    if (cashIncomeManagement.GetTemporaryBonusTimeLeft(i) - secondsBetweenCalucaltions <= 0) {
                        cashIncomeManagement.SetTemporaryBonusActive(i, false);
                        CoreEventsUnityImpl.OnTotalIncomesChangedAction();
                    } else {
                        cashIncomeManagement.SetTemporaryBonusTimeLeft(i, cashIncomeManagement.GetTemporaryBonusTimeLeft(i) - secondsBetweenCalucaltions);
                    }
                }
            }
            int currentWorldID = CachedPlayerData.WorldID;
            BuildingsEconomyDB buildingsEconomyDatabase = DBs.BuildingsEconomyDB(currentWorldID, 1, false);
            foreach (BuildingInfo buildingInfo in buildingsEconomyDatabase.Buildings) {
                int currentBuildingLevel = CachedPlayerData.GetBuildingLevel(buildingInfo.BuildingID);
                if (currentBuildingLevel <= 0) {
                    continue;
                }

                double currentProgress = cashIncomeManagement.GetBuildingIncomeProgress(buildingInfo.BuildingID) + secondsBetweenCalucaltions;
                double buildingIncomeRequiredTime = buildingsEconomyReader.GetBuildingIncomeRequiredTime(buildingInfo.BuildingID, currentBuildingLevel);

                // Counts whole production cycles and keeps the fractional leftover. For example,
                // progress 7.5 with a 3-second cycle gives 2 payouts and a remainder of 1.5.
                long numberOfTimesBuildingProduced = (long)Math.Floor(currentProgress / buildingIncomeRequiredTime);
                double remainingTime = (currentProgress % buildingIncomeRequiredTime);
                if (numberOfTimesBuildingProduced > 0) {
                    cashIncomeManagement.SetBuildingIncomeProgress(buildingInfo.BuildingID, remainingTime);
                    Cash buildingIncome = buildingsEconomyReader.GetBuildingIncome(buildingInfo.BuildingID, true) * (double)numberOfTimesBuildingProduced;
                    cashIncomeManagement.AddCurrentCash(buildingIncome);
                } else {
                    cashIncomeManagement.SetBuildingIncomeProgress(buildingInfo.BuildingID, currentProgress);
                }
            }

            timeToSkipInSeconds = 0;
            cashIncomeManagement.SetLastTimeIncomeCalculated(currentTime);
        }

        /// <summary>
        /// offlineTime is the real elapsed time without skip time or the 30-day cap, and it is
        /// reported only to the comeback pop-up.
        /// </summary>
        private void InvokeOfflineCalculation(double secondsBetweenCalucaltions, DateTime currentTime, double offlineTime)
        {
            double cycleTimeInSeconds = secondsBetweenCalucaltions;
            // During a skip, boost state is read but not changed, so skipped time does not use up
            // boost duration.
            bool setFinalData = timeToSkipInSeconds == 0;
            cycleTimeInSeconds = Math.Round(cycleTimeInSeconds);
            double calculatedOfflineTime = 0;
            for (int i = 0; i < CoreConstants.TEMPORARY_BOOSTS_COUNT; i++) {
                if (cashIncomeManagement.IsTemporaryBonusActive(i)) {
                    double currentTimeLeft = cashIncomeManagement.GetTemporaryBonusTimeLeft(i);
                    double multiplier = cashIncomeManagement.GetTemporaryBonusMultiplier(i);
                    bool temporaryBonusEnded = currentTimeLeft <= cycleTimeInSeconds;
                    double newTeporaryBoosterTime = temporaryBonusEnded ? 0 : currentTimeLeft - cycleTimeInSeconds;
                    // Turns boosts into extra effective seconds. A 2x boost with 100 s left over a
                    // 300 s cycle adds 100 s, and the 300 s base is added afterwards, for 400 s in
                    // total.
                    calculatedOfflineTime += temporaryBonusEnded ?
                        (currentTimeLeft * (multiplier - 1)) :
                        (cycleTimeInSeconds * (multiplier - 1));
                    if (setFinalData) {
                        cashIncomeManagement.SetTemporaryBonusActive(i, !temporaryBonusEnded);
                        cashIncomeManagement.SetTemporaryBonusTimeLeft(i, newTeporaryBoosterTime);
                    }
                }
            }
            calculatedOfflineTime += cycleTimeInSeconds;

            Cash totalBuildingsIncome = (Cash)0;

            int currentWorldID = CachedPlayerData.WorldID;
            BuildingsEconomyDB buildingsEconomyDatabase = DBs.BuildingsEconomyDB(currentWorldID, 1, false);
            foreach (BuildingInfo buildingInfo in buildingsEconomyDatabase.Buildings) {
                int level = CachedPlayerData.GetBuildingLevel(buildingInfo.BuildingID);
                if (level <= 0) {
                    continue;
                }

                // Every building advances by the same boosted effective time, not by the raw
                // elapsed span.
                double currentProgress = cashIncomeManagement.GetBuildingIncomeProgress(buildingInfo.BuildingID) + calculatedOfflineTime;
                double buildingIncomeRequiredTime = buildingsEconomyReader.GetBuildingIncomeRequiredTime(buildingInfo.BuildingID, CachedPlayerData.GetBuildingLevel(buildingInfo.BuildingID));
                long numberOfTimesBuildingProduced = (long)Math.Floor(currentProgress / buildingIncomeRequiredTime);
                if (numberOfTimesBuildingProduced > 0) {
                    cashIncomeManagement.SetBuildingIncomeProgress(buildingInfo.BuildingID, currentProgress % buildingIncomeRequiredTime);
                    // Passes false where the short-span path passes true. In this path the boost
                    // effect arrives through calculatedOfflineTime.
                    Cash buildingIncome = buildingsEconomyReader.GetBuildingIncome(buildingInfo.BuildingID, false) * (double)numberOfTimesBuildingProduced;
                    cashIncomeManagement.AddCurrentCash(buildingIncome);
                    // Adds up only what this pass credited, for the comeback pop-up.
                    totalBuildingsIncome += buildingIncome;
                } else {
                    cashIncomeManagement.SetBuildingIncomeProgress(buildingInfo.BuildingID, currentProgress);
                }
            }

            timeToSkipInSeconds = 0;
            cashIncomeManagement.SetLastTimeIncomeCalculated(currentTime);
            CoreEventsUnityImpl.OnTotalIncomesChangedAction();
            if (DeviceData.ApplicationComeback) {
                // The flag is cleared even when nothing was earned, so the pop-up is considered at
                // most once per comeback.
                if (totalBuildingsIncome.Value > 0) {
                    CoreEventsUnityImpl.OnComebackPopUpDisplayedAction(totalBuildingsIncome.Value, offlineTime);
                }
                DeviceData.ApplicationComeback = false;
            }
        }
    }
}
