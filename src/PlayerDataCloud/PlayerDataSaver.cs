/*
 * Writes player data to PlayerPrefs under a fixed key when it is marked as needing a save. A
 * LessRestrictedSave detector decides when to try, driven by Unity's Update, pause and focus
 * callbacks. Init must run before the first Update, because the detector is created there.
 */
using UnityEngine;
using Data;
using System;
using RV;

public class PlayerDataSaver : Singleton<PlayerDataSaver>
{
    private PlayerDataFacade target;
    private string key;
    private NeedSaveDetector needSaveDetector;
    
    public DateTime LastSaveTime { get; private set; }

    public void Init(PlayerDataFacade target, string key)
    {
        LastSaveTime = LandaTia.UtcNow;
        this.target = target;
        this.key = key;
        needSaveDetector = new LessRestrictedSave(target.PlayerData, TrySave);
    }

    private void Update()
    {
        needSaveDetector.Update();
    }

    private void OnApplicationPause(bool pause)
    {
        needSaveDetector.OnApplicationPause(pause);
    }

    private void OnApplicationFocus(bool focus)
    {
        needSaveDetector.OnApplicationFocus(focus);
    }

    public void TrySave()
    {
        // Skipping when nothing changed leaves LastSaveTime untouched, and the cloud uploader
        // compares against that time to decide whether to upload.
        if (target.PlayerData.NeedSave)
        {
            SaveOnDisk();
            target.PlayerData.OnSaved();
        }
    }

    private void SaveOnDisk()
    {
        PlayerPrefs.SetString(key, target.PlayerData.Data.ToString());
        LastSaveTime = LandaTia.UtcNow;
    }

    private void DEBUG_SaveToFile()
    {
        System.IO.File.WriteAllText("d:\\DEBUG_cloudPrefs.txt", target.PlayerData.Data.ToString());
    }
}
