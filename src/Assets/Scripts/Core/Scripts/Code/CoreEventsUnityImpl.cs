namespace IdleCore
{
    using System;

    public class CoreEventsUnityImpl : CoreEvents
    {
        #region Events
        #region Events in 0.1
        //this is the event that handles upgrades, with an upgrade struct as input, just store the struct data and update everything accordingly
        public static Action<Upgrade> OnUpgradeBoughtAction = (a) => { };
        //this is the event that handles the buy action on a building, with the building as an input, if you want
        public static Action<int> OnBuildingBoughtAction = (a) => { };
        //this one is subscribed to when what you are doing requires a total UI refresh (even if not everything is affected)
        //like buying prestige or after the building is loaded
        //so subscribe to this event if your entity needs to refresh everything
        public static Action OnUIRefreshAction = () => { };
        #endregion
        #region newevents in 1.0
        //this event is invoked when a new world is entered and in its turn has two subtriggers that account for whether the world is loaded for the first time or if the user is just switching a world for the second time
        public static Action<int> OnWorldChangedAction = (a) => { };
        //this event is being invoked after the building manager has ended loading the first time
        public static Action OnCoreBuildingEndAction = () => { };
        //this event is invoked after the building is upgraded
        public static Action<int> OnBuildingUpgradedAction = (a) => { };
        //this event is invoked after the TIs are recalculated and set - only subscribe to the event after the building manager is loaded, otherwise it will be null, use OnCoreBuildingEnd for that
        public static Action OnTotalIncomesChangedAction = () => { };
        //this is invoked when the comeback pop up are displayed
        public static Action<double, double> OnComebackPopUpDisplayedAction = (a, b) => { };
        //is invoked when the user resets the game
        public static Action<Cash> OnWorldResetAction = (a) => { };
        //is invoked after waking up the game
        public static Action<DateTime> OnOfflineCalculationAction = (a) => { };
        //Is invoked when the multibuy is changed
        public static Action OnMultiBuyMultiplierChangedAction = () => { };
        public static Action<bool, int> OnWorldLoadAction = (a, b) => { };
        public static Action<int> OnUIIndependentSpawnAction = (a) => { };
        #endregion
        #endregion

        #region Event invokers
        //the following methods fire respective events
        public void OnWorldReloaded(bool isFirstLoad, int worldID)
        {
            OnUIIndependentSpawnAction.Invoke(worldID);
            if (isFirstLoad)
            {
                OnCoreBuildingEndAction.Invoke();
            }
            else
            {
                OnWorldChangedAction.Invoke(worldID);
            }
            OnUIRefreshAction.Invoke();
        }

        public void OnUpgradeBought(Upgrade upgrade)
        {
            OnUpgradeBoughtAction.Invoke(upgrade);
        }
        public void OnBuildingBought(int buildingID)
        {
            OnBuildingBoughtAction.Invoke(buildingID);
        }

        public void OnBuildingUpgraded(int buildingID)
        {
            OnBuildingUpgradedAction.Invoke(buildingID);
        }

        public void OnTotalIncomesChanged()
        {
            OnTotalIncomesChangedAction.Invoke();
        }

        public void OnComebackPopUpDisplayed(double income, double time)
        {
            OnComebackPopUpDisplayedAction.Invoke(income, time);
        }

        public void OnWorldReset(Cash cash)
        {
            OnWorldResetAction.Invoke(cash);
        }

        public void OnOfflineCalculation(DateTime currentTime)
        {
            OnOfflineCalculationAction.Invoke(currentTime);
        }

        public void OnMultiBuyMultiplierChanged()
        {
            OnMultiBuyMultiplierChangedAction.Invoke();
        }
        #endregion

    }
}
