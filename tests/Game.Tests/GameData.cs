using System;
using System.IO;
using System.Reflection;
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
            Player.Frame();
            return core;
        }

        public void Dispose()
        {
            foreach (var core in UnityEngine.Object.FindObjectsOfType<IdleCoreManager>())
                UnityEngine.Object.DestroyImmediate(core.gameObject);
            Directory.Delete(Application.persistentDataPath, true);
        }
    }

    // A component's serialized field, set or read as the scene file fills it (private ones of base classes too).
    internal static class Fields
    {
        private static FieldInfo Info(object target, string field)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                var info = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (info != null)
                    return info;
            }
            throw new ArgumentException(target.GetType().Name + " has no field " + field);
        }

        public static void Set(object target, string field, object value) { Info(target, field).SetValue(target, value); }

        public static T Field<T>(object target, string field) { return (T)Info(target, field).GetValue(target); }
    }

    [CollectionDefinition("Game state", DisableParallelization = true)]
    public class GameStateCollection
    {
    }
}
