// Stand-in for Unity's serializer, used by Instantiate (copy) and Resources.Load (JSON): the serialized
// fields are the instance fields that are public or [SerializeField], not readonly or [NonSerialized],
// of a type Unity serializes (primitives, string, enums, Unity objects and structs, [Serializable]
// classes, and arrays or List<T> of those).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class Serializer
    {
        private static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

        public static FieldInfo[] SerializedFields(Type type)
        {
            if (s_fields.TryGetValue(type, out var cached))
                return cached;
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component); t = t.BaseType)
                chain.Insert(0, t);
            return s_fields[type] = chain
                .SelectMany(t => t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(f => !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && IsSerializable(f.FieldType, true))
                .ToArray();
        }

        // As Unity does, a class without a parameterless constructor is created without running one.
        public static object Create(Type t)
        {
            return t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
        }

        public static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
        public static Type ElementType(Type t) { return t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0]; }

        public static bool IsSerializable(Type t, bool allowCollection)
        {
            if (t.IsArray || IsList(t))
                return allowCollection && (!t.IsArray || t.GetArrayRank() == 1) && IsSerializable(ElementType(t), false);
            if (t.IsPrimitive || t == typeof(string) || t.IsEnum || typeof(Object).IsAssignableFrom(t))
                return true;
            return IsSerializableClass(t);
        }

        public static bool IsSerializableClass(Type t)
        {
            return !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t) && !t.IsPrimitive && !t.IsEnum
                && (t.Attributes & TypeAttributes.Serializable) != 0 && !(t.Namespace ?? "").StartsWith("System");
        }

        // copy, as Instantiate does: references to objects inside the copied hierarchy point at their copies
        public static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(source.GetType()))
                f.SetValue(target, CopyValue(f.GetValue(source), map));
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                // A null [Serializable] class value stays null in the copy, while Unity's
                // serializer has no null for such a field and gives it a new instance.
                case null: return null;
                case Object o: return map.TryGetValue(o, out var copy) ? copy : o;
                case string _: return value;
                case Array array:
                    var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                        newArray.SetValue(CopyValue(array.GetValue(i), map), i);
                    return newArray;
                case IList list:
                    var newList = (IList)Activator.CreateInstance(list.GetType());
                    foreach (var item in list)
                        newList.Add(CopyValue(item, map));
                    return newList;
            }
            Type type = value.GetType();
            if (type.IsValueType || !IsSerializableClass(type))
                return value;
            object clone = Create(type);
            CopyFields(value, clone, map);
            return clone;
        }

        // JSON, as an asset file holds the serialized fields by name
        public static void FromJson(object target, JsonElement json)
        {
            foreach (var f in SerializedFields(target.GetType()))
                if (json.ValueKind == JsonValueKind.Object && json.TryGetProperty(f.Name, out var value))
                    f.SetValue(target, ReadValue(value, f.FieldType, f.GetValue(target)));
        }

        private static object ReadValue(JsonElement e, Type t, object current)
        {
            if (e.ValueKind == JsonValueKind.Null)
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string))
                return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (t == typeof(bool))
                return e.ValueKind == JsonValueKind.Number ? e.GetInt32() != 0 : e.GetBoolean();
            if (t.IsEnum)
                return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt64());
            if (t.IsPrimitive)
                return Convert.ChangeType(e.GetDouble(), t, System.Globalization.CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(t))
            {
                string path = e.GetString();
                if (typeof(ScriptableObject).IsAssignableFrom(t))
                    return Resources.Load(path, t);
                // A prefab or one of its components named in an asset file comes out null here,
                // though a Unity asset can reference them.
                if (t.IsAbstract || typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject))
                    return null;
                // Any other Unity object, such as art, becomes a blank one named by the file's
                // string rather than a loaded asset.
                var placeholder = (Object)Activator.CreateInstance(t, true);
                placeholder.name = path;
                return placeholder;
            }
            if (t.IsArray || IsList(t))
            {
                Type element = ElementType(t);
                var items = e.EnumerateArray().Select(x => ReadValue(x, element, null)).ToList();
                if (t.IsArray)
                {
                    var array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++)
                        array.SetValue(items[i], i);
                    return array;
                }
                var list = (IList)Activator.CreateInstance(t);
                foreach (var item in items)
                    list.Add(item);
                return list;
            }
            object obj = current ?? Create(t);
            FromJson(obj, e);
            return obj;
        }
    }
}
