/*
 * Base class for persisted player data. Each instance keeps its values in a PlayerDataContainer
 * JSON cache, which subclasses fill through InitWithDefaults, ReadCloudData and GetDataToCloud,
 * and the constructors call these under a shared initialization stack. Nested objects receive a
 * parent and key when they are added or read. A change in a child then climbs the parent chain
 * through OnDataChanged until it reaches an object marked as serializable, which reports itself to
 * PlayerDataFacadeMain.SetDirty. While any instance is being constructed, changes only update the
 * local cache and are not passed on.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Receive object from data file and read or write datasets
/// </summary>
public abstract class PlayerDataSerializable
{
    // ----------------
    // Public
    // ----------------
    public PlayerDataSerializable()
    {
        // The stack is static, so objects built inside this constructor stay in the initialization
        // state until the outermost constructor pops.
        initializationStack.Push(true);
        InitWithDefaults();
        GetDataToCloud();
        initializationStack.Pop();
    }

    /// <summary>
    /// GetList also reaches this through Activator.CreateInstance, so subclasses stored in lists
    /// need this (JSONNode, string) constructor.
    /// </summary>
    public PlayerDataSerializable(JSONNode node, string key)
    {
        initializationStack.Push(true);
        cachedData = new PlayerDataContainer(node.ToString());

        SetKey(key);
        InitWithDefaults();
        // A fresh container from the same node drops anything InitWithDefaults wrote into the
        // cache before ReadCloudData reads the stored values; GetDataToCloud then writes the
        // resulting state back.
        cachedData = new PlayerDataContainer(node.ToString());
        ReadCloudData();
        GetDataToCloud();

        initializationStack.Pop();
    }

    /// <summary>
    /// Objects without a parent need this, otherwise their changes only log a warning; a parent,
    /// when set, takes precedence over this flag.
    /// </summary>
    public void MarkAsSerializableClass(string key)
    {
        SetKey(key);
        isSerialized = true;
    }

    public void MarkAsNormalClass()
    {
        isSerialized = false;
    }

    // ----------------
    // Virtual
    // ----------------
    public virtual JSONNode GetJSONNode()
    {
        return cachedData.GetJSONNode();
    }

    protected virtual void AddToContainer<T>(string key, T data)
    {
        cachedData.Add(key, data);
        TryCastAndInit(data, key); // if the data is something like LeaderboardRecord then we need to pass it key and parent
    }

    /// <summary>
    /// Replaces this object's whole container with an array, so an instance holding a list holds
    /// nothing else.
    /// </summary>
    protected virtual void AddListToContainer<T>(List<T> data)
    {
        JSONArray array = CreateJsonArrayFromList(data);
        this.cachedData = new PlayerDataContainer(array);

        TryCastAndInit(data, key); // if the data is something like LeaderboardRecord then we need to pass it key and parent
    }

    /// <summary>
    /// Values whose type parameter is a PlayerDataSerializable subclass get this object as parent
    /// and the given key, so their later changes reach this object.
    /// </summary>
    protected T Get<T>(string key, T defaultValue)
    {
        T value = cachedData.Get(key, defaultValue);

        TryCastAndInit(value, key); // if the data is something like LeaderboardRecord then we need to pass it key and parent
        return value;
    }

    /// <summary>
    /// Reads this object's own node as an array and falls back to the defaults when it is not one;
    /// elements built here are not given a parent.
    /// </summary>
    protected List<T> GetList<T>(List<T> defaultValue)
    {
        JSONArray jsonArray = cachedData.GetJSONNode().AsArray;
        if (jsonArray == null)
        {
            jsonArray = CreateJsonArrayFromList(defaultValue);
        }

        List<T> objects = new List<T>();
        switch (PlayerDataUtilities.GetTypeClass<T>())
        {
            case TypeClass.Primitive:
                {
                    foreach (JSONNode jsonNode in jsonArray)
                    {
                        objects.Add(PlayerDataUtilities.ChangeType<T>(jsonNode.Value));
                    }

                    break;
                }
            case TypeClass.PlayerDataSerializable:
                {
                    foreach (JSONNode jsonNode in jsonArray)
                    {
                        // Calls T's (JSONNode, string) constructor, passing this object's key.
                        objects.Add(PlayerDataUtilities.ChangeType<T>(Activator.CreateInstance(typeof(T), jsonNode, key)));
                    }

                    break;
                }
            // Only primitive and PlayerDataSerializable element types are supported.
            default: throw new Exception("Not supported");
        }

        return objects;
    }

    private JSONArray CreateJsonArrayFromList<T>(List<T> data)
    {
        JSONArray array = new JSONArray();

        switch (PlayerDataUtilities.GetTypeClass<T>())
        {
            case TypeClass.Primitive:
                {
                    foreach (T t in data)
                    {
                        array[key] = t.ToString();
                    }

                    break;
                }
            case TypeClass.PlayerDataSerializable:
                {
                    foreach (T t in data)
                    {
                        var data_ = ((PlayerDataSerializable)(object)t);
                        array[key] = data_.GetJSONNode();
                    }

                    break;
                }
            // Any other element type gives an empty array.
            default:
                break;
        }

        return array;
    }

    protected void TryCastAndInit<T>(T variable, string key)
    {
        // Tests the type parameter, not the runtime object, so a value passed as object or as
        // PlayerDataSerializable itself is not wired.
        if (typeof(T).IsSubclassOf(typeof(PlayerDataSerializable)))
        {
            CastAndInit(variable, key);
        }
    }

    protected void CastAndInit<T>(T variable, string key)
    {
        PlayerDataSerializable variableCasted = (PlayerDataSerializable)(object)variable;
        variableCasted.SetParent(this);
        variableCasted.SetKey(key);
    }

    protected virtual void ManageChangedData<T>(string childKey, T target)
    {
        AddToContainer(childKey, target);
    }

    protected void OnDataChanged<T>(string childKey, T target)
    {
        // The local cache is updated even during initialization; only the propagation below is
        // suppressed.
        ManageChangedData(childKey, target);

        if (IsDuringInitialization())
        {
            return;
        }

        if (parent != null)
        {
            //parent object isnt serialized directly so child is sending signal
            parent.OnDataChanged(key, this); // main saver is looking for dirty marked direct object...
        }
        else if (isSerialized)
        {
            //child is serialized directly...
            PlayerDataFacadeMain.SetDirty(key, this);
        }
        else
        {
            Debug.LogWarning(
                "This object will be not serialized to persistenet data, because is not set to Serialized or dont have parent");
        }
    }

    protected bool IsDuringInitialization()
    {
        return initializationStack.Count > 0;
    }

    // -----------------
    // Abstract
    // -----------------
    protected abstract void InitWithDefaults();

    protected abstract void ReadCloudData();

    protected abstract void GetDataToCloud();

    // -----------------
    // Private
    // -----------------
    private void SetParent(PlayerDataSerializable parent)
    {
        this.parent = parent;
    }

    private void SetKey(string key)
    {
        this.key = key;
    }

    /// <summary>
    /// Only for debug
    /// </summary>
    public override string ToString()
    {
        return cachedData.ToString();
    }

    protected string key = string.Empty;
    private bool isSerialized;

    /// <summary>
    /// if data value is changed in for example class level childObject, then it is changed in parent too
    /// </summary>
    protected PlayerDataSerializable parent;
    protected PlayerDataContainer cachedData = new PlayerDataContainer();
    private static Stack<bool> initializationStack = new Stack<bool>(); // is used to avoid non intentional OnDataChanged sending

    #region MERGE

    /// <summary>
    /// Either side may be null, and the container then receives null in its place.
    /// </summary>
    public void MergeUnknownData(PlayerDataSerializable older, PlayerDataSerializable newer)
    {
        var olderContainer = older != null ? older.cachedData : null;
        var newerContainer = newer != null ? newer.cachedData : null;
        cachedData.MergeUnknownData(olderContainer, newerContainer);
    }

    #endregion
}
