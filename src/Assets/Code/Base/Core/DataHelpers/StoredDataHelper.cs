/*
 * Static helpers that answer gameplay questions from saved player data in StoredData.CloudData and
 * the DBs tables. The building queries read the building progress list. The cash helper estimates
 * how long until a cost can be paid, counting the coin boost and fortune wheel multipliers while
 * their remaining times last. The notification helper uses that estimate for the next unbuilt
 * building in the current world, or for the next world's unlock, and wraps the delay in a
 * LocalNotificationData. CloudData is only assigned by StoredData.Init, so that must run before
 * any of these helpers.
 */
using System;
using System.Linq;
using UnityEngine;
using IdleCore;

namespace StoredDataHelper
{
    public class Buildings
    {
        /// <summary>
        /// Return true if any building is bought
        /// </summary>
        public static bool IsAnyBuildingBought()
        {
            var tmpProgress = StoredData.CloudData.BuildingsProgressData;

            // Linear scan over every building's progress; an empty list gives false.
            for (int i = 0; i < tmpProgress.Count; i++)
            {
                if (tmpProgress[i].Level > 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Return if building was bought at least once
        /// </summary>
        public static bool WasBuildingEverBought(int buildingID)
        {
            // Looks the building up by position, so buildingID must equal the building's index in
            // BuildingsProgressData.
            return StoredData.CloudData.BuildingsProgressData[buildingID].WasEverBought;
        }

        /// <summary>
        /// Gets multiplier from string x1 x2 x3 x4 etc.
        /// </summary>
        public static int GetCurrentMultiBuyMultiplier()
        {
            string data = DeviceData.CurrentMultiBuyMultiplier.ToString();
            // Strips every leading 'X', so a value printing as X10 becomes "10" and returns 10; a
            // remainder that is not a plain integer makes Convert.ToInt32 throw.
            data = data.TrimStart(new[] {'X'});
            return Convert.ToInt32(data);
        }

        /// <summary>
        /// Check if this building is bought on first possible spot of world
        /// </summary>
        public static bool IsFirstBuildingOnWorld(int buildingID)
        {
            // Spots repeat per world in blocks the size of the world's visual info list; with 10
            // entries, IDs 0, 10 and 20 give true.
            return buildingID%
                   DBs.BuildingsVisualInfoDB(CachedPlayerData.WorldID).Infos.Count == 0; //is first spot in world
        }

        public static int GetBuildingLevel(int buildingID)
        {
            return CachedPlayerData.GetBuildingLevel(buildingID);
        }
    }

    public static class Cash
    {
        /// <summary>
        /// Gets time in seconds to collect required cash.
        /// </summary>
        /// <returns>Time to wait in seconds.</returns>
        public static float GetTimeToRevenue(IdleCore.Cash cost)
        {
            IdleCore.Cash cashHave = (IdleCore.Cash)StoredData.CloudData.CommonVariables.Cash;
            IdleCore.Cash cashMissing = cost - cashHave;
            // Treated below as the unboosted rate: the boost windows multiply it, and the time
            // after both boosts end divides by it.
            IdleCore.Cash revenuePerSecond = Singleton<IdleCoreManager>.Instance.UIReader.GetTotalIncomes();

            //Already have cash
            if (cashMissing.Value <= 0)
                return 0;

            //Diference in multipliers required by order of time left.
            int multiplierFirst;                    //Multiplier from boost that have longer time left.
            int multiplierSecond;                   //Multiplier from boost that have shorter time left, or None if not active.

            double timeFirst =
                StoredData.CloudData.CommonVariables.TemporaryBoostsData[(int)TemporaryBoostType.BoostCoins].TimeLeft;
            double timeSecond =
                StoredData.CloudData.CommonVariables.TemporaryBoostsData[(int)TemporaryBoostType.FortuneWheel].TimeLeft;

            // After this branch timeFirst holds the shorter remaining boost time and timeSecond
            // the longer one, and multiplierFirst belongs to the boost that lasts longer, so it
            // still applies during the second window.
            if (timeFirst < timeSecond)
            {
                multiplierFirst = Singleton<IdleCoreManager>.Instance.UIReader.GetFortuneWheelMultiplier();
                multiplierSecond = DBs.CommonSettings.SpeedUpMultiplier;
            }
            else
            {
                multiplierFirst = DBs.CommonSettings.SpeedUpMultiplier;
                multiplierSecond = Singleton<IdleCoreManager>.Instance.UIReader.GetFortuneWheelMultiplier();

                //Switch times.
                double temp = timeFirst;
                timeFirst = timeSecond;
                timeSecond = temp;
            }

            //Cash earned during time first.
            IdleCore.Cash deltaFirst = revenuePerSecond * (multiplierFirst + multiplierSecond) * timeFirst;

            //Can earn money in first time window.
            if (deltaFirst.Value > cashMissing.Value)
                return Convert.ToSingle((cashMissing.Value/deltaFirst.Value)*timeFirst);

            //Cash earned during time second.
            IdleCore.Cash deltaSecond = revenuePerSecond * multiplierFirst * (timeSecond - timeFirst);

            //Can earn money in first time + second time windows.
            if (deltaFirst.Value+deltaSecond.Value > cashMissing.Value)
                return Convert.ToSingle(timeFirst + ((cashMissing.Value-deltaFirst.Value)/deltaSecond.Value * (timeSecond - timeFirst)));

            //No, so we will wait some more.
            double revenueBase;
            // With zero income neither window earned anything, so the result falls back to
            // timeSecond instead of dividing by zero.
            if (revenuePerSecond != (IdleCore.Cash)0)
                revenueBase = (cashMissing.Value - (deltaFirst.Value + deltaSecond.Value)) / revenuePerSecond.Value;
            else
                revenueBase = 0;

            // Example: income 10/s, multipliers 2 and 3, times 10 s and 30 s, 1000 missing: the
            // first window earns 10*5*10 = 500, the second 10*2*20 = 400, and the remaining 100
            // takes 10 s at base rate, giving 40 s; with 700 missing the second window returns 10
            // + 200/400*20 = 20 s.
            return Convert.ToSingle(timeSecond + revenueBase);
        }
    }

    /// <summary>
    /// Purchased products are kept as their integer enum values in the cloud purchase list.
    /// </summary>
    public class IAPs
    {
        public static void BuyInApp(InAppProduct product)
        {
            StoredData.CloudData.InAppPurchasesData.Add((int)product);
        }

        public static bool IsInAppBought(InAppProduct product)
        {
            return StoredData.CloudData.InAppPurchasesData.Contains((int)product);
        }
    }

    public class Noifications
    {
        public static LocalNotificationData GetLocalNotificationData()
        {
            return GetNotificationData();
        }

        private static LocalNotificationData GetNotificationData()
        {
            LocalNotificationData retVal = null;
            float time = -1;
            string key = string.Empty;

            int worldID = StoredData.CloudData.CommonVariables.WorldID;
            // Buildings of a world share ID / 10, so ID 23 belongs to world 2; the first one there
            // with level 0 becomes the target.
            BuildingProgressData building = StoredData.CloudData.BuildingsProgressData.FirstOrDefault(x => x.ID / 10 == worldID && x.Level == 0);

            if (building != null)
            {
                // An unbuilt building with ID 0 produces no notification at all.
                if (building.ID == 0)
                    return null;

                BuildingVisualInfo info =
                DBs.BuildingsVisualInfoDB(worldID).Infos.Find(x => x.BuildingID == building.ID);

                if (info != null)
                {
                    // Cost of buying one level, which for a level-0 building is its purchase.
                    IdleCore.Cash cost = Singleton<IdleCoreManager>.Instance.UIReader.GetBuildingUpgradeCost(building.ID, 1);
                    time = Cash.GetTimeToRevenue(cost);

                    string worldName = DBs.UIVisuals.UIVisualInfos[StoredData.CloudData.CommonVariables.WorldID].WorldName;
                    worldName = worldName.Replace(" ", string.Empty);
                    worldName = worldName.ToLower();

                    string buildingName = info.Name;
                    buildingName = buildingName.Replace(" ", string.Empty);
                    buildingName = buildingName.Replace("'", string.Empty);
                    buildingName = buildingName.ToLower();

                    key = $"plane_{worldName}_{buildingName}";
                }
            }
            else
            {
                // Every building in this world is owned, so the goal becomes unlocking the world
                // whose ID is one higher; if none exists, time stays -1 and null is returned.
                UIVisualInfo worldInfo = DBs.UIVisuals.UIVisualInfos.Find(x =>  x.WorldID == worldID+1);

                if (worldInfo != null)
                {
                    IdleCore.Cash cost = (IdleCore.Cash)DBs.CommonWorldSettings.WorldSettings[worldID].NextWorldUnlockCost;
                    time = Cash.GetTimeToRevenue(cost);

                    string worldName = worldInfo.WorldName;
                    worldName = worldName.Replace(" ", string.Empty);
                    worldName = worldName.ToLower();
                    key = $"world_{worldName}";
                }
            }

            key = "old_notifications";
            if (time != -1 && key != string.Empty)
            {
                // Delays under 300 seconds are raised to 300, so even a goal that is already
                // affordable (time 0) fires after five minutes.
                float _default = (float)TimeSpan.FromMinutes(5).TotalSeconds;
                if (time < _default)
                    time = _default;
                
                retVal = new LocalNotificationData(time, key);
            }

            return retVal;
        }
    }

    public class Researches
    {
        /// <summary>
        /// Returns the first upgrade whose TargetID matches id, or null when none does.
        /// </summary>
        public UpgradeProgressData GetResearch(int id)
        {
            return StoredData.CloudData.UpgradesProgressData.FirstOrDefault(x => x.TargetID == id);
        }
    }
}
