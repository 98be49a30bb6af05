/*
 * Classifies a generic type into the TypeClass kinds the player data code handles, and converts
 * boxed values to a requested type.
 */
using System;

public class PlayerDataUtilities
{
    public static TypeClass GetTypeClass<T>()
    {
        // Checked in order: primitives and string, then PlayerDataSerializable or a subclass, then
        // JSONArray; any other type is logged and throws.
        if (typeof (T).IsPrimitive || typeof(T) == typeof(string))
            return TypeClass.Primitive;
        if (typeof (T).IsSubclassOf(typeof (PlayerDataSerializable)) ||
            typeof (T) == typeof (PlayerDataSerializable))
            return TypeClass.PlayerDataSerializable;

        if (typeof(T) == typeof(SimpleJSON.JSONArray))
            return TypeClass.JSONArray;

        UnityEngine.Debug.LogError("Only primitives and PlayerDataSerializable subclasses supported!, T was " + typeof(T));
        throw new Exception("Only primitives and PlayerDataSerializable subclasses supported!, T was " + typeof(T));
    }

    public static T ChangeType<T>(object obj)
    {
        return (T) Convert.ChangeType(obj, typeof (T));
    }
}
