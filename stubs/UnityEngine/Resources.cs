// Stand-in for UnityEngine.Resources: an asset at <path> is the file Resources/<path>.json beside the
// program, holding the serialized fields of a ScriptableObject by name; null when it is missing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        internal static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (s_loaded.TryGetValue(path, out var asset) && asset != null)
                return asset;
            string file = Path.Combine(Folder, path + ".json");
            // Only ScriptableObjects load here, while Unity also loads prefabs, textures and other
            // assets; those give null in this stub.
            if (!File.Exists(file) || !typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance) || systemTypeInstance.IsAbstract)
                return null;
            var so = (ScriptableObject)Activator.CreateInstance(systemTypeInstance, true);
            so.name = Path.GetFileName(path);
            using (var doc = JsonDocument.Parse(File.ReadAllText(file)))
                Serializer.FromJson(so, doc.RootElement);
            s_loaded[path] = so;
            SceneFiller.FillAsset(so);
            Player.Send(so, "Awake");
            Player.Send(so, "OnEnable");
            return so;
        }

        // Not in Unity: the asset named after a type, wherever it is under Resources (used by the scene filler).
        internal static Object LoadByTypeName(Type type)
        {
            if (!Directory.Exists(Folder))
                return null;
            string file = Directory.EnumerateFiles(Folder, type.Name + ".json", SearchOption.AllDirectories).FirstOrDefault();
            if (file == null)
                return null;
            string path = Path.ChangeExtension(Path.GetRelativePath(Folder, file), null).Replace('\\', '/');
            return Load(path, type);
        }
    }
}
