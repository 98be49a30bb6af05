/*
 * Holds player data as one JSON object keyed by string. Add stores primitives as their ToString
 * text, JSON arrays as they are, and PlayerDataSerializable objects as their JSON node, while also
 * keeping the object in a cache. Get reads a key back and converts it to the requested type. It
 * falls back to a default when the key is absent or reading throws, and builds serializable
 * objects from their node on first use. MergeUnknownData fills in keys this container lacks from
 * two other containers.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerDataContainer
{
    private JSONNode jsonData = new JSONClass();
    public Dictionary<string, PlayerDataSerializable> cachedSerializedObjects;

    public PlayerDataContainer()
    {
        cachedSerializedObjects = new Dictionary<string, PlayerDataSerializable>();
        jsonData = new JSONClass();
    }

    public PlayerDataContainer(string JSON)
    {
        cachedSerializedObjects = new Dictionary<string, PlayerDataSerializable>();
        // If parsing yields null, an empty object replaces it so later lookups and Add calls have
        // a node to work on.
        jsonData = JSONNode.Parse(JSON);
        if (jsonData == null)
        {
            jsonData = new JSONClass();
            Debug.LogWarning("Cannot parse Json data");
        }
    }

    public PlayerDataContainer(JSONArray JSON)
    {
        cachedSerializedObjects = new Dictionary<string, PlayerDataSerializable>();
        jsonData = JSON;
        if (jsonData == null)
        {
            jsonData = new JSONClass();
            Debug.LogWarning("Cannot parse Json data");
        }
    }

    public bool Contains(string key)
    {
        // This scans the keys one by one, so each call takes time in proportion to the number of
        // stored keys.
        foreach (var element in jsonData.AsObject)
        {
            if (element.Key == key)
            {
                return true;
            }
        }
        return false;
    }

    public void Add<T>(string key, T value)
    {
        // A type class other than these three falls through and stores nothing.
        switch (PlayerDataUtilities.GetTypeClass<T>())
        {
            case TypeClass.Primitive:
                jsonData[key] = value.ToString();
                break;

            case TypeClass.PlayerDataSerializable:
                var serializable = (PlayerDataSerializable)(object)value;
                // Caching the instance lets Get return this same object instead of rebuilding it
                // from JSON.
                cachedSerializedObjects[key] = serializable;
                jsonData[key] = serializable.GetJSONNode();
                break;

            case TypeClass.JSONArray:
                var jsonArray = (JSONArray)(object)value;
                jsonData[key] = jsonArray;
                break;
        }
    }

    public T Get<T>(string key, T defaultValue)
    {
        try
        {
            object result = null;
            if (Contains(key))
            {
                switch (PlayerDataUtilities.GetTypeClass<T>())
                {
                    case TypeClass.Primitive:
                        // Primitives come back as their stored text and are converted to T by
                        // ChangeType below.
                        result = jsonData[key].Value;
                        break;

                    case TypeClass.PlayerDataSerializable:
                        if (cachedSerializedObjects.ContainsKey(key) == false)
                        {
                            // T needs a constructor taking the JSON node and the key; if it has
                            // none, the exception is caught below and defaultValue is returned.
                            var serializable = (PlayerDataSerializable)Activator.CreateInstance(typeof(T), jsonData[key], key);
                            cachedSerializedObjects[key] = serializable;
                            result = serializable;
                        }
                        else
                        {
                            result = cachedSerializedObjects[key];
                        }
                        break;

                    case TypeClass.JSONArray:
                        result = jsonData[key].AsArray;
                        break;
                }
            }
            else
            {
                return defaultValue;
            }

            return PlayerDataUtilities.ChangeType<T>(result);
        }
        catch (Exception)
        {
            // Any failure, whether in construction or in type conversion, is logged and yields
            // defaultValue instead of propagating.
            Debug.LogWarning(string.Format("Cloud variable :{0} deserialization failed", key));
            return defaultValue;
        }
    }

    public override string ToString()
    {
        return jsonData.ToString();
    }

    public JSONNode GetJSONNode()
    {
        return jsonData;
    }

    public void MergeUnknownData(PlayerDataContainer older, PlayerDataContainer newer)
    {
        // Keys already present here are never overwritten, and newer is applied before older, so
        // newer wins for a key both supply. Example: this {a}, newer {b:1}, older {b:2, c:3} gives
        // {a, b:1, c:3}.
        if (newer != null)
        {
            foreach (var element in newer.jsonData.AsObject)
            {
                if (Contains(element.Key) == false)
                {
                    jsonData[element.Key] = element.Value;
                }
            }
        }

        if (older != null)
        {
            foreach (var element in older.jsonData.AsObject)
            {
                if (Contains(element.Key) == false)
                {
                    jsonData[element.Key] = element.Value;
                }
            }
        }
    }

}
