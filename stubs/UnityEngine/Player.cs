// Stand-in for Unity's player loop. Not a Unity API: the start calls Frame() about 30 times a second,
// and Focus/Pause/Quit as a phone does. It sends the MonoBehaviour messages in Unity's order
// (Awake and OnEnable on activation, Start before the first Update, Update, coroutines, LateUpdate,
// end-of-frame coroutines, then the destroyed objects' OnDisable and OnDestroy). Only the most-derived
// declaration of a message is called, private or not, and an exception in one is logged, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Player
    {
        private sealed class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float at, repeat;
        }

        private static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        private static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly List<Invocation> s_invokes = new List<Invocation>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> s_messages = new Dictionary<(Type, string, int), MethodInfo>();
        internal static int s_deferred;

        public static bool quitRequested { get; internal set; }

        // one frame
        public static void Frame()
        {
            Time.BeginFrame();
            SceneManager.ProcessPending();
            foreach (var b in s_behaviours.ToArray())
            {
                if (!b.m_started && b.m_awoken && b.isActiveAndEnabled)
                {
                    b.m_started = true;
                    Send(b, "Start");
                }
            }
            // No FixedUpdate or physics step runs here, unlike Unity's loop, which sends
            // FixedUpdate before Update.
            Broadcast("Update");
            RunInvokes();
            RunCoroutines(false);
            Broadcast("LateUpdate");
            RunCoroutines(true);
            RunDestroys(false);
            s_behaviours.RemoveAll(b => b.m_destroyed);
        }

        public static void Focus(bool hasFocus) { SendToAll("OnApplicationFocus", hasFocus); }

        public static void Pause(bool paused)
        {
            SendToAll("OnApplicationPause", paused);
            if (paused)
                PlayerPrefs.Save();
        }

        public static void Quit()
        {
            SendToAll("OnApplicationQuit");
            foreach (var go in SceneManager.AllRoots())
                DestroyNow(go);
            PlayerPrefs.Save();
        }

        private static void Broadcast(string message)
        {
            foreach (var b in s_behaviours.ToArray())
                if (b.m_started && b.isActiveAndEnabled && Find(b.GetType(), message, 0) != null)
                    Send(b, message);
        }

        private static void SendToAll(string message, params object[] args)
        {
            foreach (var b in s_behaviours.ToArray())
                if (b.m_awoken && !b.m_destroyed && b.gameObject.activeInHierarchy)
                    Send(b, message, args);
        }

        // messages
        private static MethodInfo Find(Type type, string message, int argCount)
        {
            var key = (type, message, argCount);
            if (s_messages.TryGetValue(key, out var found))
                return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == argCount);
            return s_messages[key] = found;
        }

        internal static void Send(Object target, string message, params object[] args)
        {
            var method = Find(target.GetType(), message, args.Length);
            if (method == null)
                return;
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static object Call(MonoBehaviour target, string methodName)
        {
            var method = Find(target.GetType(), methodName, 0);
            if (method == null)
            {
                Debug.LogError("Trying to call method " + target.GetType().Name + "." + methodName + " which does not exist");
                return null;
            }
            try
            {
                return method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        // activation
        internal static void OnComponentAdded(Component component)
        {
            if (component is MonoBehaviour b)
            {
                s_behaviours.Add(b);
                if (s_deferred == 0 && b.gameObject.activeInHierarchy)
                    Wake(b);
            }
        }

        private static void Wake(MonoBehaviour b)
        {
            if (!b.m_awoken)
            {
                b.m_awoken = true;
                Send(b, "Awake");
            }
            if (!b.m_destroyed && b.enabled && !b.m_onEnabled && b.gameObject.activeInHierarchy)
            {
                b.m_onEnabled = true;
                Send(b, "OnEnable");
            }
        }

        private static void Disable(MonoBehaviour b)
        {
            if (!b.m_onEnabled)
                return;
            b.m_onEnabled = false;
            Send(b, "OnDisable");
        }

        internal static void OnEnabledChanged(MonoBehaviour b)
        {
            if (s_deferred > 0 || !b.gameObject.activeInHierarchy)
                return;
            if (b.enabled)
                Wake(b);
            else
                Disable(b);
        }

        internal static void OnHierarchyActiveChanged(GameObject go, bool active)
        {
            if (s_deferred > 0)
                return;
            if (active)
            {
                WakeTree(go);
                return;
            }
            foreach (var g in Tree(go, true))
                foreach (var b in g.m_components.OfType<MonoBehaviour>().ToArray())
                {
                    Disable(b);
                    StopCoroutines(b, c => true);
                }
        }

        internal static void WakeTree(GameObject go)
        {
            foreach (var g in Tree(go, false))
                foreach (var b in g.m_components.OfType<MonoBehaviour>().ToArray())
                    if (g.activeInHierarchy && !g.m_destroyed)
                        Wake(b);
        }

        // The object and its descendants, parents first; without includeInactive, inactive branches are skipped.
        internal static List<GameObject> Tree(GameObject go, bool includeInactive)
        {
            var list = new List<GameObject>();
            if (includeInactive || go.activeSelf)
            {
                list.Add(go);
                foreach (var child in go.transform.m_children.ToArray())
                    list.AddRange(Tree(child.gameObject, includeInactive));
            }
            return list;
        }

        public static IEnumerable<GameObject> AllGameObjects()
        {
            return SceneManager.AllRoots().SelectMany(r => Tree(r, true));
        }

        public static string PathOf(GameObject go)
        {
            return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
        }

        // destroy
        internal static void QueueDestroy(Object obj, float delay)
        {
            s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, delay <= 0f ? float.MinValue : Time.time + delay));
        }

        private static void RunDestroys(bool all)
        {
            foreach (var entry in s_destroyQueue.ToArray())
            {
                if (all || entry.Value <= Time.time)
                {
                    s_destroyQueue.Remove(entry);
                    DestroyNow(entry.Key);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed)
                return;
            if (obj is GameObject go)
            {
                var tree = Tree(go, true);
                var behaviours = tree.SelectMany(g => g.m_components.OfType<MonoBehaviour>()).ToArray();
                foreach (var b in behaviours)
                {
                    Disable(b);
                    StopCoroutines(b, c => true);
                }
                foreach (var b in behaviours)
                    if (b.m_awoken)
                        Send(b, "OnDestroy");
                if (go.transform.parent != null)
                    go.transform.parent.m_children.Remove(go.transform);
                else
                    SceneManager.RemoveRoot(go);
                foreach (var g in tree)
                {
                    g.m_destroyed = true;
                    foreach (var c in g.m_components)
                        c.m_destroyed = true;
                }
            }
            else if (obj is Component component)
            {
                if (component is Transform)
                {
                    Debug.LogError("Destroying the transform component is not allowed.");
                    return;
                }
                if (component is MonoBehaviour b)
                {
                    Disable(b);
                    StopCoroutines(b, c => true);
                    if (b.m_awoken)
                        Send(b, "OnDestroy");
                }
                component.m_destroyed = true;
                component.gameObject.m_components.Remove(component);
            }
            else
            {
                obj.m_destroyed = true;
            }
        }

        // instantiate
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(original, null))
                throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                map[original] = copy;
                Serializer.CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            s_deferred++;
            GameObject clone;
            try
            {
                clone = CloneTree(source, null, map);
                clone.name = source.name + "(Clone)";
                if (parent != null)
                    clone.transform.SetParent(parent, worldPositionStays);
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component && !(pair.Key is Transform))
                        Serializer.CopyFields(pair.Key, pair.Value, map);
            }
            finally
            {
                s_deferred--;
            }
            if (s_deferred == 0 && clone.activeInHierarchy)
                WakeTree(clone);
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            if (parent != null)
                clone.transform.SetParent(parent, false);
            clone.SetActive(source.activeSelf);
            if (source.transform is RectTransform)
                clone.AddComponent<RectTransform>();
            clone.transform.CopyFrom(source.transform, false);
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (var c in source.m_components)
            {
                if (c is Transform || c.m_destroyed)
                    continue;
                Component copy = clone.m_components.FirstOrDefault(x => x.GetType() == c.GetType() && !map.Values.Contains(x)) ?? clone.AddComponent(c.GetType());
                map[c] = copy;
            }
            foreach (var child in source.transform.m_children)
                CloneTree(child.gameObject, clone.transform, map);
            return clone;
        }

        // coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
                return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_owner = owner, m_methodName = methodName, m_waitFrame = int.MinValue };
            co.m_stack.Push(routine);
            owner.m_coroutines.Add(co);
            Step(co);
            return co;
        }

        private static void Step(Coroutine co)
        {
            while (true)
            {
                var top = co.m_stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.m_done)
                    return;
                if (!moved)
                {
                    co.m_stack.Pop();
                    if (co.m_stack.Count == 0)
                    {
                        Finish(co);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.m_stack.Push(nested);
                    continue;
                }
                co.m_wait = y;
                co.m_waitFrame = Time.frameCount;
                if (y is WaitForSeconds w)
                    co.m_resumeAt = Time.time + w.m_Seconds;
                return;
            }
        }

        private static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (co.m_wait is WaitForEndOfFrame)
                return endOfFrame;
            if (endOfFrame || Time.frameCount <= co.m_waitFrame)
                return false;
            switch (co.m_wait)
            {
                case WaitForSeconds _: return Time.time >= co.m_resumeAt;
                case Coroutine other: return other.m_done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (var b in s_behaviours.ToArray())
                foreach (var co in b.m_coroutines.ToArray())
                    if (!co.m_done && Ready(co, endOfFrame))
                        Step(co);
        }

        private static void Finish(Coroutine co)
        {
            co.m_done = true;
            co.m_owner.m_coroutines.Remove(co);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (var co in owner.m_coroutines.ToArray())
                if (match(co))
                    Finish(co);
        }

        // Invoke
        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            s_invokes.Add(new Invocation { target = target, method = method, at = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            s_invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return s_invokes.Any(i => i.target == (object)target && (method == null || i.method == method));
        }

        private static void RunInvokes()
        {
            foreach (var inv in s_invokes.ToArray())
            {
                if (inv.target.m_destroyed)
                {
                    s_invokes.Remove(inv);
                    continue;
                }
                if (Time.time < inv.at)
                    continue;
                if (inv.repeat < 0f)
                    s_invokes.Remove(inv);
                else
                    inv.at += Mathf.Max(inv.repeat, 0.001f);
                Call(inv.target, inv.method);
            }
        }
    }
}
