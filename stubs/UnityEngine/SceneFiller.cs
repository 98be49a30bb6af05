// Stand-in for what a Unity scene file holds beyond its root objects: every null serialized field of a
// Unity object type on a component of the scene is filled. A GameObject or Transform becomes a new child
// named after the field; a component type gets a new child carrying it, except that a game manager (a
// singleton, or a class named as a manager) already in the scene is reused (one manager per type); a
// ScriptableObject is the Resources asset of its type name, or an empty one; art (sprites, materials,
// clips, ...) is a blank placeholder.
// [Serializable] class fields are created and filled the same way; lists and arrays stay empty.
// A field named as a prefab (its name holds "prefab") gets its object under the scene's inactive "Prefabs"
// root: like a prefab asset, it is not part of the running scene, and Instantiate makes live copies of it.
// An asset loaded from Resources is completed the same way, without scene objects; a prefab it names is a
// blank one, kept with the prefabs of no scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class SceneFiller
    {
        public static void Fill(SceneData scene)
        {
            var queue = new Queue<Component>(scene.roots.SelectMany(r => Player.Tree(r, true)).SelectMany(g => g.m_components));
            while (queue.Count > 0)
            {
                var c = queue.Dequeue();
                if (!(c is Transform))
                    FillObject(c, c.gameObject, queue, 0);
            }
        }

        // An asset's file names only the values it sets: its classes and lists are created, its art is a blank placeholder.
        public static void FillAsset(ScriptableObject asset)
        {
            FillObject(asset, null, null, 0);
        }

        private static void FillObject(object target, GameObject owner, Queue<Component> queue, int depth)
        {
            foreach (var f in Serializer.SerializedFields(target.GetType()))
            {
                if (f.IsDefined(typeof(HideInInspector), false))
                    continue;
                Type t = f.FieldType;
                object value = f.GetValue(target);
                if (typeof(Object).IsAssignableFrom(t))
                {
                    if (ReferenceEquals(value, null))
                        f.SetValue(target, Make(t, f.Name, owner, queue));
                }
                else if (t.IsArray || Serializer.IsList(t))
                {
                    if (value == null)
                        f.SetValue(target, t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : (IList)Activator.CreateInstance(t));
                    else if (Serializer.IsSerializableClass(Serializer.ElementType(t)) && !Serializer.ElementType(t).IsValueType && depth < 7)
                        foreach (var item in (IList)value)
                            if (item != null)
                                FillObject(item, owner, queue, depth + 1);
                }
                else if (Serializer.IsSerializableClass(t) && !t.IsValueType && depth < 7)
                {
                    if (value == null)
                        f.SetValue(target, value = Serializer.Create(t));
                    FillObject(value, owner, queue, depth + 1);
                }
            }
        }

        private static Object Make(Type t, string name, GameObject owner, Queue<Component> queue)
        {
            if (t.IsAbstract || t.IsInterface || t == typeof(Object) || t == typeof(Component) || t == typeof(MonoBehaviour))
                return null;
            if (owner == null && t == typeof(GameObject))
                return Child(name, SceneManager.PrefabsRoot(null));
            if (owner == null && typeof(Component).IsAssignableFrom(t))
                return null;
            if (t == typeof(GameObject))
                return Child(name, name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0 ? SceneManager.PrefabsRoot(owner.transform.root.gameObject.m_scene) : owner);
            if (typeof(Component).IsAssignableFrom(t))
            {
                if (IsManager(t))
                {
                    var existing = Player.AllGameObjects().SelectMany(g => g.m_components).Where(t.IsInstanceOfType)
                        .OrderBy(c => c.GetType() == t ? 0 : 1).FirstOrDefault();
                    if (existing != null)
                        return existing;
                }
                var child = Child(name, name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0 ? SceneManager.PrefabsRoot(owner.transform.root.gameObject.m_scene) : owner);
                if (t == typeof(Transform))
                    return child.transform;
                var component = child.AddComponent(t);
                foreach (var c in child.m_components)
                    queue.Enqueue(c);
                return component;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(t))
                return Resources.LoadByTypeName(t) ?? ScriptableObject.CreateInstance(t);
            var placeholder = (Object)Activator.CreateInstance(t, true);
            placeholder.name = name;
            return placeholder;
        }

        // A game manager: a singleton or a class named as a manager, of which a scene holds one.
        private static bool IsManager(Type t)
        {
            if (t.Assembly == typeof(Object).Assembly)
                return false;
            for (Type b = t; b != null; b = b.BaseType)
                if (b.Name.EndsWith("Manager") || b.IsGenericType && b.Name.StartsWith("Singleton`"))
                    return true;
            return false;
        }

        // A child of a UI object is a UI object too, with a RectTransform.
        private static GameObject Child(string name, GameObject owner)
        {
            var child = owner.transform is RectTransform ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            child.transform.SetParent(owner.transform, false);
            return child;
        }
    }
}
