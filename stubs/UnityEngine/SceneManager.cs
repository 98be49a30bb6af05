// Stand-in for UnityEngine.SceneManagement. Not in Unity: Register, by which the start names a scene's
// root objects as its scene file would hold them. Loading a scene builds those objects, fills the
// serialized fields a scene file would have filled (SceneFiller.cs), lets the start fill its lists,
// then wakes the objects (Awake, OnEnable) and raises sceneLoaded. Loads happen at the next frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    internal sealed class SceneData
    {
        public string name;
        public bool loaded;
        public readonly List<GameObject> roots = new List<GameObject>();
    }

    public struct Scene
    {
        internal readonly SceneData m_data;

        internal Scene(SceneData data) { m_data = data; }

        public string name => m_data?.name;
        public GameObject[] GetRootGameObjects() { return m_data?.roots.ToArray() ?? new GameObject[0]; }

        public static bool operator ==(Scene a, Scene b) { return a.m_data == b.m_data; }
        public static bool operator !=(Scene a, Scene b) { return a.m_data != b.m_data; }
        public override bool Equals(object other) { return other is Scene s && s == this; }
        public override int GetHashCode() { return m_data?.GetHashCode() ?? 0; }
    }

    public static class SceneManager
    {
        private sealed class Definition
        {
            public Action roots;
            public Action<Scene> fill;
        }

        private sealed class Pending
        {
            public string name;
            public LoadSceneMode mode;
            public bool unload;
            public AsyncOperation operation;
        }

        private static readonly Dictionary<string, Definition> s_registry = new Dictionary<string, Definition>();
        private static readonly List<SceneData> s_loaded = new List<SceneData>();
        private static readonly List<Pending> s_pending = new List<Pending>();
        private static readonly SceneData s_dontDestroyOnLoad = new SceneData { name = "DontDestroyOnLoad", loaded = true };
        private static SceneData s_active;
        private static SceneData s_building;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static int sceneCount => s_loaded.Count;

        // Not in Unity: the start registers each scene by name. `roots` creates the root objects
        // (new GameObject(name, typeof(A), ...)); `fill` may then set the lists that a job needs and shape
        // the prefabs; the objects it adds get their fields filled too.
        public static void Register(string sceneName, Action roots, Action<Scene> fill = null)
        {
            s_registry[sceneName] = new Definition { roots = roots, fill = fill };
        }

        public static Scene GetActiveScene() { return new Scene(s_active); }
        public static Scene GetSceneAt(int index) { return new Scene(s_loaded[index]); }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            s_pending.Add(new Pending { name = sceneName, mode = mode });
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            s_pending.Add(new Pending { name = sceneName, mode = mode, operation = op });
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            s_pending.Add(new Pending { name = sceneName, unload = true, operation = op });
            return op;
        }

        internal static void ProcessPending()
        {
            foreach (var p in s_pending.ToArray())
            {
                if (p.operation != null && !p.operation.allowSceneActivation)
                {
                    p.operation.progress = 0.9f;
                    continue;
                }
                s_pending.Remove(p);
                if (p.unload)
                {
                    // Unity will not unload the last loaded scene and returns null for a scene
                    // that is not loaded. Here every unload request is accepted and its operation
                    // completes.
                    var scene = s_loaded.FirstOrDefault(s => s.name == p.name);
                    if (scene != null)
                        Unload(scene);
                }
                else
                {
                    Build(p.name, p.mode);
                }
                p.operation?.Complete();
            }
        }

        private static void Build(string sceneName, LoadSceneMode mode)
        {
            if (!s_registry.TryGetValue(sceneName, out var definition))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            if (mode == LoadSceneMode.Single)
                foreach (var old in s_loaded.ToArray())
                    Unload(old);
            var data = new SceneData { name = sceneName };
            s_loaded.Add(data);
            if (mode == LoadSceneMode.Single || s_active == null || !s_active.loaded)
                s_active = data;
            Player.s_deferred++;
            s_building = data;
            try
            {
                definition.roots();
                SceneFiller.Fill(data);
                definition.fill?.Invoke(new Scene(data));
                SceneFiller.Fill(data);
            }
            finally
            {
                s_building = null;
                Player.s_deferred--;
            }
            data.loaded = true;
            foreach (var root in data.roots.ToArray())
                Player.WakeTree(root);
            sceneLoaded?.Invoke(new Scene(data), mode);
        }

        private static void Unload(SceneData scene)
        {
            foreach (var root in scene.roots.ToArray())
                Player.DestroyNow(root);
            scene.loaded = false;
            s_loaded.Remove(scene);
            if (s_active == scene)
                s_active = s_loaded.FirstOrDefault();
        }

        // Not in Unity: the inactive root that holds a scene's prefabs, which therefore do not wake;
        // the assets' prefabs belong to no scene and are kept with the objects that outlive scenes.
        internal static GameObject PrefabsRoot(SceneData scene)
        {
            scene = scene ?? s_dontDestroyOnLoad;
            var root = scene.roots.Find(r => r.name == "Prefabs");
            if (root == null)
            {
                var previous = s_building;
                s_building = scene;
                root = new GameObject("Prefabs");
                root.SetActive(false);
                s_building = previous;
            }
            return root;
        }

        // Not in Unity: a prefab of the scene being loaded, for the start to build what a prefab asset holds.
        public static GameObject CreatePrefab(string name, params Type[] components)
        {
            var prefab = new GameObject(name, components);
            prefab.transform.SetParent(PrefabsRoot(s_building).transform, false);
            return prefab;
        }

        // roots
        internal static SceneData TargetScene => s_building ?? s_active ?? (s_active = new SceneData { name = "Untitled", loaded = true });

        internal static List<SceneData> LoadedScenes => s_loaded.Concat(new[] { s_dontDestroyOnLoad }).ToList();

        internal static List<GameObject> AllRoots()
        {
            var roots = new List<GameObject>();
            foreach (var scene in LoadedScenes)
                roots.AddRange(scene.roots);
            if (s_active != null && !s_loaded.Contains(s_active))
                roots.AddRange(s_active.roots);
            return roots;
        }

        internal static void AddRoot(GameObject go, SceneData scene)
        {
            go.m_scene = scene;
            scene.roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            go.m_scene?.roots.Remove(go);
        }

        internal static void MoveToDontDestroyOnLoad(GameObject root)
        {
            if (root.m_scene == s_dontDestroyOnLoad)
                return;
            RemoveRoot(root);
            AddRoot(root, s_dontDestroyOnLoad);
        }
    }
}
