/*
 * Wraps a PlayerDataContainer to control writes to it and to track whether it needs saving.
 * SetValue stores a value only while unlocked and only under a key the validator accepts, then
 * flags the data dirty. The save side reads NeedSave and Data through ISaveable and calls OnSaved
 * to clear the flag. Reading and writing both tag PlayerDataSerializable values with their key,
 * and SetAsOld removes those tags from every cached object.
 */
using UnityEngine;

public class PlayerData : ISaveable
{
    private bool isLocked;
    private bool isDirty;

    private PlayerDataContainer playerDataContainer;
    private PlayerDataKeyValidator keyValidator;

    public PlayerData(PlayerDataContainer playerDataContainer)
    {
        this.playerDataContainer = playerDataContainer;
        keyValidator = new PlayerDataKeyValidator();
    }

    bool ISaveable.NeedSave => isDirty;
    PlayerDataContainer ISaveable.Data => playerDataContainer;

    void ISaveable.OnSaved()
    {
        isDirty = false;
    }

    public void SetValue<T>(string key, T value)
    {
        // While locked, writes are dropped silently and the data is not flagged dirty.
        if(isLocked)
            return;
        
        if (!keyValidator.IsValid(key))
        {
            Debug.LogError("Bad Key!");
            return;
        }

        playerDataContainer.Add(key, value);
        TryMarkAsSerializableClass(key, value);
        isDirty = true;
    }

    public T GetValue<T>(string key, T defaultValue)
    {
        var value = playerDataContainer.Get(key, defaultValue);
        TryMarkAsSerializableClass(key, value);
        
        return value;
    }

    public void SetAsDirty()
    {
        if(!isLocked)
            isDirty = true;
    }

    public void SetAsOld()
    {
        foreach (var serializedObject in playerDataContainer.cachedSerializedObjects)
        {
            if(serializedObject.Value == null)
                continue;
            
            PlayerDataSerializable data = serializedObject.Value;
            data.MarkAsNormalClass();
        }
    }

    public void Lock()
    {
        isLocked = true;
    }

    public void Unlock()
    {
        isLocked = false;
    }

    private void TryMarkAsSerializableClass<T>(string key, T data)
    {
        // The check depends on the static type T, not the runtime type of data. The cast goes
        // through object because T is generic, and a null value is skipped.
        TypeClass typeClass = PlayerDataUtilities.GetTypeClass<T>();
        if (typeClass != TypeClass.PlayerDataSerializable)
            return;

        var classData = (PlayerDataSerializable)(object)data;
        classData?.MarkAsSerializableClass(key);
    }
}
