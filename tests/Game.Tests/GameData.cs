using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // In-process game state for the rule tests: a data folder of its own, a new save document
    // and, on demand, the economy core. The game's statics make these tests run one at a time.
    public sealed class GameData : IDisposable
    {
        public GameData()
        {
            // A new temp folder for each instance, so no save from an earlier test is read.
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            PlayerPrefs.DeleteAll();
            Facade = new PlayerDataFacadeMain(new PlayerData(new PlayerDataContainer()));
            new StoredData().Init(Facade);
            Facade.Init();
            new StoredData().Init(Facade);
        }

        public PlayerDataFacadeMain Facade { get; }

        public IdleCoreManager StartCore()
        {
            var core = new GameObject("IdleCoreManager").AddComponent<IdleCoreManager>();
            // One frame lets the manager start up before the test drives it.
            Player.Frame();
            return core;
        }

        public void Dispose()
        {
            // Every manager is removed, so the next GameData starts without one.
            foreach (var core in UnityEngine.Object.FindObjectsOfType<IdleCoreManager>())
                UnityEngine.Object.DestroyImmediate(core.gameObject);
            Directory.Delete(Application.persistentDataPath, true);
        }
    }

    /// <summary>
    /// Tests in this collection run one after another because they share the game's statics.
    /// </summary>
    [CollectionDefinition("Game state", DisableParallelization = true)]
    public class GameStateCollection
    {
    }
}
