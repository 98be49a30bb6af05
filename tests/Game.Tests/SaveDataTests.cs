/*
 * Checks the player data save document. A state set through the facade is written as JSON text and
 * read back into a fresh PlayerData. A three-letter key, or any key while the data is locked, is
 * refused, while an eight-letter one is kept. The conflict resolver keeps the snapshot further in
 * the game. GameData provides the facade under test. Snapshot builds a minimal document of common
 * variables, which Facade wraps for the resolver.
 */
using System.Linq;
using SimpleJSON;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run at the same time, so the game state GameData sets up
    /// is not shared with a concurrently running test.
    /// </summary>
    [Collection("Game state")]
    public class SaveDataTests
    {
        [Fact]
        public void TheDocumentKeepsPrimitivesNestedObjectsAndLists()
        {
            using var data = new GameData();
            var variables = data.Facade.CommonVariables;
            variables.Engineers = 12;
            // Entry 1 of the temporary boosts and entry 3 of the buildings are read back below
            // with their IDs of 1 and 3, so each list entry keeps an ID equal to its index through
            // the round trip.
            variables.TemporaryBoostsData[1].Multiplier = 10;
            data.Facade.BuildingsProgressData[3].Level = 7;
            data.Facade.InAppPurchasesData.Add((int)InAppProduct.Backpack);

            // The document is turned to text through ISaveable.Data, parsed by PlayerDataReader
            // and wrapped in a new PlayerData and facade, sharing nothing with the state written
            // above.
            string saved = ((ISaveable)data.Facade.PlayerData).Data.ToString();
            var loaded = new PlayerDataFacade(new PlayerData(new PlayerDataReader(saved).ReadData()));

            Assert.Equal(12, loaded.CommonVariables.Engineers);
            Assert.Equal(10, loaded.CommonVariables.TemporaryBoostsData[1].Multiplier);
            Assert.Equal(1, loaded.CommonVariables.TemporaryBoostsData[1].ID);
            Assert.Equal(7, loaded.BuildingsProgressData[3].Level);
            Assert.Equal(3, loaded.BuildingsProgressData[3].ID);
            Assert.Equal(new[] { (int)InAppProduct.Backpack }, loaded.InAppPurchasesData.ToList());
        }

        [Fact]
        public void ValuesAreRejectedUnderShortKeysAndWhileLocked()
        {
            // Over an empty container, "KEY" is refused, so the default -1 comes back and nothing
            // is flagged for saving.
            var playerData = new PlayerData(new PlayerDataContainer());
            playerData.SetValue("KEY", 5);
            Assert.Equal(-1, playerData.GetValue("KEY", -1));
            Assert.False(((ISaveable)playerData).NeedSave);

            // Lock refuses even a key long enough to be accepted; after Unlock the same write goes
            // through and sets NeedSave.
            playerData.Lock();
            playerData.SetValue("LONG_KEY", 5);
            Assert.Equal(-1, playerData.GetValue("LONG_KEY", -1));

            playerData.Unlock();
            playerData.SetValue("LONG_KEY", 5);
            Assert.Equal(5, playerData.GetValue("LONG_KEY", -1));
            Assert.True(((ISaveable)playerData).NeedSave);
            // A missing key returns the default passed in, here null for a reference type.
            Assert.Null(playerData.GetValue<BuildingProgressData>("MISSING_KEY", null));
        }

        [Fact]
        public void TheStateFurtherInTheGameWinsAConflict()
        {
            using var data = new GameData();
            // The first snapshot has 3 engineers in world 0, the second 1 engineer in world 2; the
            // first wins although its world ID is lower.
            var ahead = Snapshot(engineers: 3, worldID: 0);
            var behind = Snapshot(engineers: 1, worldID: 2);
            // result starts as a copy of the losing snapshot; the winner's engineers must reach
            // both the facade and the document it saves, parsed below.
            var result = new PlayerDataFacade(new PlayerData(new PlayerDataReader(behind).ReadData()));

            var resolved = PlayerDataConflictResolver.Resolve(Facade(ahead), Facade(behind), result);

            Assert.Equal(3, resolved.CommonVariables.Engineers);
            var saved = JSONNode.Parse(resolved.PlayerData.Data.ToString());
            Assert.Equal("3", saved["COMMON_VARIABLES"]["ENGINEERS"].Value);

            // With equal engineers the resolved world ID is 1, that of the second snapshot and of
            // result.
            var tie = PlayerDataConflictResolver.Resolve(Facade(Snapshot(3, 0)), Facade(Snapshot(3, 1)), Facade(Snapshot(3, 1)));
            Assert.Equal(1, tie.CommonVariables.WorldID);
        }

        private static PlayerDataFacade Facade(string snapshot)
        {
            return new PlayerDataFacade(new PlayerData(new PlayerDataReader(snapshot).ReadData()));
        }

        /// <summary>
        /// Every value is written as a JSON string, so Snapshot(3, 0) gives ENGINEERS "3" and
        /// WORLD_ID "0", the form the saved document is read back in.
        /// </summary>
        private static string Snapshot(double engineers, int worldID)
        {
            return "{\"COMMON_VARIABLES\":{\"ENGINEERS\":\"" + engineers + "\",\"WORLD_ID\":\"" + worldID + "\"}}";
        }
    }
}
