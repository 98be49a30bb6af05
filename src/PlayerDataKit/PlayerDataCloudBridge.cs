/*
 * Connects the player's save data to the cloud save manager it derives from. Outgoing serialized
 * state goes through Save, which can be switched off by a build setting. Incoming cloud data and
 * conflicting snapshots are parsed into facades and merged by a shared resolver while a global
 * facade lock is held. The merged result replaces the stored cloud data, is saved locally, and is
 * announced to listeners. ClearCloudData follows the same store, save and announce steps with a
 * freshly initialized default facade instead.
 */
using System;
using Data;
using UnityEngine;
using RV;
using IdleCore;
using Core;

public class PlayerDataCloudBridge : SaveLoadManager<PlayerDataCloudBridge>
{
    /// <summary>
    /// Starts as an empty lambda so the event can be invoked without a null check even when nothing
    /// has subscribed.
    /// </summary>
    public static Action OnCloudLoaded = () => { };

    public byte[] AESKey;

    private PlayerDataSaver saver;

    protected override void Awakened()
    {
        base.Awakened();
        saver = GetComponent<PlayerDataSaver>();
    }


    /// <summary>
    /// Clears the cloud data and loads the new game from scratch    
    /// </summary>

    public void ClearCloudData()
    {
        // The default facade must be initialized before it is stored, saved and uploaded.
        var initFacade = new PlayerDataFacade(new PlayerData(new PlayerDataContainer()));
        initFacade.Init();
        StoredData.CloudData.SetNewData(initFacade);
        Debug.Log("Cloud loaded");
        saver.TrySave();
        PlayerDataCloudUploader.Instance.TrySaveToCloud();

        // The world spawn runs here without comparing world IDs, unlike a normal cloud load,
        // because the whole state has just been replaced.
        CoreEventsUnityImpl.OnUIIndependentSpawnAction(CachedPlayerData.WorldID);
        OnCloudLoaded();
    }

    public void Save(string data)
    {
        if (DBs.BuildSettingsDB.DisableCloud == false)
        {
            SaveGameState(data);
        }
    }

    /// <summary>
    /// Parses the older snapshot as the local side and the newer one as the cloud side. The newer
    /// snapshot is parsed a second time so the result starts as a separate copy that the resolver
    /// can change. If any step throws, the error is logged and an empty string is returned.
    /// </summary>
    protected override string ResolveCloudConflict(string newerSnapshot, string olderSnapshot)
    {
        var olderFacade = new PlayerDataFacade(new PlayerData(new PlayerDataReader(olderSnapshot).ReadData()));
        var newerFacade = new PlayerDataFacade(new PlayerData(new PlayerDataReader(newerSnapshot).ReadData()));
        var resultFacade = new PlayerDataFacade(new PlayerData(new PlayerDataReader(newerSnapshot).ReadData()));
        string str = String.Empty;
        try
        {
            str = ResolveConflicts(olderFacade, newerFacade, resultFacade).PlayerData.Data.ToString();
        }
        catch (Exception e)
        {
            Debug.LogError("Cloud: IN Conflict : Cannot serialize data returned by resolver" + e.Message);
        }
        return str;
    }

    private PlayerDataFacade ResolveConflicts(PlayerDataFacade localData, PlayerDataFacade cloudData, PlayerDataFacade result)
    {
        // The lock is released in the finally block, so a resolver exception cannot leave it held.
        PlayerDataFacadeMain.Lock();
        try
        {
            result = PlayerDataConflictResolver.Resolve(localData, cloudData, result);
            // After resolving, fields that neither facade models are merged from both sources, so
            // they are not lost.
            result.PlayerData.Data.MergeUnknownData(localData.PlayerData.Data, cloudData.PlayerData.Data);
        }
        finally
        {
            PlayerDataFacadeMain.Unlock();
        }
        return result;
    }

    private DateTime GetOlderDate(string first, string second)
    {
        DateTime firstDate = CommonMethods.ReadIndependentDate(first);
        DateTime secondDate = CommonMethods.ReadIndependentDate(second);
        // Returns the earlier of the two parsed dates; if they are equal, the second is returned.
        return firstDate < secondDate ? firstDate : secondDate;
    }

    private DateTime GetNewerDate(string first, string second)
    {
        DateTime firstDate = CommonMethods.ReadIndependentDate(first);
        DateTime secondDate = CommonMethods.ReadIndependentDate(second);
        return firstDate > secondDate ? firstDate : secondDate;
    }

    public void EditorCloudLoad_DEBUG(string cloudData)
    {
        GameStateLoadedFromCloud(cloudData);
    }

    protected override void GameStateLoadedFromCloud(string dataFromCloud)
    {
        try
        {
            var prevWorldID = CachedPlayerData.WorldID;
            // The cloud string is parsed twice, once as the cloud side and once as the result the
            // resolver builds on. The current stored data takes the local side.
            var olderFacade = new PlayerDataFacade(new PlayerData(new PlayerDataReader(dataFromCloud).ReadData()));
            var newerFacade = new PlayerDataFacade(new PlayerData(new PlayerDataReader(dataFromCloud).ReadData()));
            newerFacade = ResolveConflicts(StoredData.CloudData, olderFacade, newerFacade);
            StoredData.CloudData.SetNewData(newerFacade);
            Debug.Log("Cloud loaded");
            saver.TrySave();
            StoredData.CachedPlayerData.OnCloudLoaded();
            // The world spawn runs only when the merged data changed the world ID.
            if (CachedPlayerData.WorldID != prevWorldID)
            {
                CoreEventsUnityImpl.OnUIIndependentSpawnAction(CachedPlayerData.WorldID);
            }
            DisableTutorialIfNeeded();
            OnCloudLoaded();
        }
        catch (Exception e)
        {
            // Any exception stops the sequence at that step, so the stored data, local save and
            // events after it may not have run.
            Debug.LogError("Cloud: Cannot deserialize data on loading data " + e.Message);
        }
    }

    private void DisableTutorialIfNeeded()
    {
        // This can only set the tutorial as completed; it never resets it.
        if (StoredData.CloudData.CommonVariables.Engineers >= RV.RV.EngineersCountForTutorialStep
            || StoredData.CloudData.CommonVariables.WasSecondWorldSeen)
        {
            DeviceData.TutorialCompleted = true;
        }
    }
}
