/*
 * Works out, for the current world, the next purchasable upgrade for each entry in the world's
 * upgrade table. For each entry it reads the player's current level from the progress reader.
 * Within the table it uses the listed cost, and past the end it extrapolates one. Upgrade holds
 * one result: target, level, cost and type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IdleCore
{
    public class Upgrade
    {
        private int targetID;
        private int level;
        private Cash nextLevelCost;
        private UpgradeType type;

        public Upgrade(int targetID, int level, Cash nextLevelCost, UpgradeType type)
        {
            this.targetID = targetID;
            this.level = level;
            this.nextLevelCost = nextLevelCost;
            this.type = type;
        }

        public int TargetID { get { return targetID; } set { targetID = value; } }
        public int Level { get { return level; } set { level = value; } }
        public Cash NextLevelCost { get { return nextLevelCost; } set { nextLevelCost = value; } }
        public UpgradeType Type { get { return type; } set { type = value; } }

        /// <summary>
        /// Compares all four fields; a null argument throws when its TargetID is read.
        /// </summary>
        public bool IsEqual(Upgrade info)
        {
            return targetID == info.TargetID
                && Level == info.Level
                && nextLevelCost == info.nextLevelCost
                && type == info.type;
        }
    }

    internal class UpgradesManager : UpgradesReader, UpgradesWriter
    {
        private CurrentCycleProgressReader currentCycleProgressReader;
        private CurrentCycleProgressWriter currentCycleProgressWriter;
        private EconomyDefinitions economyDefinitions;
        private UpgradesManagement upgradesManagement;

        public UpgradesManager(CurrentCycleProgressReader currentCycleProgressReader, CurrentCycleProgressWriter currentCycleProgressWriter, EconomyDefinitions economyDefinitions, UpgradesManagement upgradesManagement)
        {
            this.currentCycleProgressReader = currentCycleProgressReader;
            this.currentCycleProgressWriter = currentCycleProgressWriter;
            this.economyDefinitions = economyDefinitions;
            this.upgradesManagement = upgradesManagement;
        }

        /// <summary>
        /// Returns one Upgrade per table entry, sorted by cost. An empty table gives an empty list.
        /// </summary>
        public List<Upgrade> GetNextNotUnlockedUpgrades()
        {
            int worldID = CachedPlayerData.WorldID;
            List<UpgradeInfo> data = DBs.UpgradesEconomyDB(worldID, 1, false).UpgradesInfo;
            List<Upgrade> result = new List<Upgrade>();

            for (int i = 0; i < data.Count; i++)
            {
                int level = 0;
                double upgradeCost = 0;

                level = currentCycleProgressReader.GetUpgradeLevel(data[i].TargetID, data[i].UpgradeType);

                // The level indexes straight into that entry's cost list, so level 0 costs
                // Costs[0].
                if (level < data[i].Costs.Count)
                {
                    upgradeCost = data[i].Costs[level];
                }
                else
                {
                    // Beyond the table, the base is the last cost of the final table entry, not of
                    // entry i, and that list must be non-empty or Last throws. The base is scaled
                    // by TargetID + type×10×(worldID+1) + 1 and by 15^level. For example, a base
                    // of 100, target 2, type 1, world 0 and level 3 give 100 × 13 × 3375 =
                    // 4,387,500. An entry whose own cost list is empty always takes this path.
                    var lastElem = data.Last().Costs.Last();
                    upgradeCost = lastElem * (data[i].TargetID + (int)data[i].UpgradeType * 10 * (worldID + 1) + 1) * Math.Pow(15, level);
                }

                // upgradeCost is a double passed where a Cash is expected, so this relies on a
                // conversion from double to Cash.
                result.Add(new Upgrade(data[i].TargetID, level, upgradeCost, data[i].UpgradeType));
            }

            // Sorted cheapest first; OrderBy is stable, so equal costs keep the table's order.
            result = result.OrderBy(x => x.NextLevelCost.Value).ToList();

            return result;
        }


    }
}
