// Stand-in for UnityEngine.GameObject: components, activation (which drives the MonoBehaviour
// messages), tags and the hierarchy of the scene it lives in.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal SceneData m_scene;
        private Transform m_transform;
        private bool m_activeSelf = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_transform = new Transform();
            AttachComponent(m_transform);
            SceneManager.AddRoot(this, SceneManager.TargetScene);
            foreach (var type in components)
                AddComponent(type);
        }

        public Transform transform => m_transform;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public GameObject gameObject => this;
        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy => m_activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
                return;
            bool before = activeInHierarchy;
            m_activeSelf = value;
            if (before != activeInHierarchy)
                Player.OnHierarchyActiveChanged(this, !before);
        }

        // components
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { req.m_Type0, req.m_Type1 })
                    if (t != null && GetComponent(t) == null)
                        AddComponent(t);
            if (componentType == typeof(RectTransform) || componentType.IsSubclassOf(typeof(RectTransform)))
            {
                if (!(m_transform is RectTransform))
                    ReplaceTransform(new RectTransform());
                return m_transform;
            }
            var component = (Component)Activator.CreateInstance(componentType, true);
            AttachComponent(component);
            Player.OnComponentAdded(component);
            return component;
        }

        private void AttachComponent(Component component)
        {
            component.m_gameObject = this;
            m_components.Add(component);
        }

        internal void ReplaceTransform(Transform replacement)
        {
            replacement.m_gameObject = this;
            replacement.CopyFrom(m_transform, true);
            m_components[m_components.IndexOf(m_transform)] = replacement;
            m_transform.m_destroyed = true;
            m_transform = replacement;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return m_components.FirstOrDefault(c => !c.m_destroyed && type.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() { return m_components.Where(c => !c.m_destroyed).OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            CollectInChildren(this, includeInactive, found);
            return found.ToArray();
        }

        private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            found.AddRange(go.GetComponents<T>());
            foreach (var child in go.transform.m_children)
                CollectInChildren(child.gameObject, includeInactive, found);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null && t.gameObject.activeInHierarchy)
                    return c;
            }
            return default;
        }

        public void SendMessage(string methodName) { foreach (var c in m_components.OfType<MonoBehaviour>().ToArray()) Player.Send(c, methodName); }

        // find
        public static GameObject Find(string name)
        {
            foreach (var go in Player.AllGameObjects())
                if (go.activeInHierarchy && (name.Contains("/") ? Player.PathOf(go).EndsWith(name.TrimStart('/')) && (!name.StartsWith("/") || Player.PathOf(go) == name.TrimStart('/')) : go.name == name))
                    return go;
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null here, and an empty array from
        /// FindGameObjectsWithTag, unlike Unity, where both throw a UnityException.
        /// </summary>
        public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Player.AllGameObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }
    }
}
