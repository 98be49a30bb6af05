/*
 * Periodically copies the locally saved player data string from PlayerPrefs to a cloud bridge. A
 * coroutine started by Init waits delayAfterAppStart seconds, then checks every
 * delayBetweenUploads seconds. It uploads only when the saver's LastSaveTime is later than the
 * last upload. In the editor the data is written to a CloudData.txt file instead of the bridge.
 * ForceSaveAfterPause retries shortly after a pause, once authentication returns.
 */
using System.Collections;
using UnityEngine;
using System;

public class PlayerDataCloudUploader : Singleton<PlayerDataCloudUploader>
{
    private PlayerDataCloudBridge cloudBridge;
    private PlayerDataSaver saver;
    private string key;
    
    private DateTime lastUploadTime;

    [SerializeField]
    private float delayAfterAppStart = 30.0f;

    [SerializeField]
    private float delayBetweenUploads = 30.0f;


    public void Init(string key, PlayerDataSaver saver, PlayerDataCloudBridge cloudBridge)
    {
        lastUploadTime = LandaTia.UtcNow;
        this.key = key;
        this.saver = saver;
        this.cloudBridge = cloudBridge;
        StartCoroutine(UploadCoroutine());
    }

    public void TrySaveToCloud()
    {
        if (PlatformRecognition.IsEditor)
        {
            lastUploadTime = LandaTia.UtcNow;
            // Flushing the saver first makes PlayerPrefs hold the latest data before it is read
            // back for upload.
            saver.TrySave();
            System.IO.File.WriteAllText(CommonMethods.CombinePaths(Application.persistentDataPath, "CloudData.txt"), GetDataToCloud());
            return;
        }
        if (IsAuthenticated())
        {
            saver.TrySave();
            var str = GetDataToCloud();
            if (!string.IsNullOrEmpty(str))
            {
                cloudBridge.Save(str);
                Debug.Log("cloud data uploaded to cloud");
            }

            // This is set only when authenticated, so an attempt made while unauthenticated is
            // retried on the next cycle.
            lastUploadTime = LandaTia.UtcNow;
        }
    }

    public void ForceSaveAfterPause()
    {
        // Stopping by name first means repeated calls restart the wait instead of running several
        // waits side by side.
        StopCoroutine("WaitForGoogleReconnectAndSave");
        StartCoroutine("WaitForGoogleReconnectAndSave");
    }

    private string GetDataToCloud()
    {
        return PlayerPrefs.GetString(key);
    }

    private IEnumerator UploadCoroutine()
    {   
        yield return CommonMethods.WaitForUnscaledSeconds(delayAfterAppStart); 

        if ((saver.LastSaveTime - lastUploadTime).TotalSeconds > 0)
        {
            TrySaveToCloud();
        }

        while (true)
        {
           yield return CommonMethods.WaitForUnscaledSeconds(delayBetweenUploads);

            if ((saver.LastSaveTime - lastUploadTime).TotalSeconds > 0)
            {
                TrySaveToCloud();
            }
        }
    }

    private IEnumerator WaitForGoogleReconnectAndSave()
    {
        yield return new WaitForSeconds(0.5f);
        float t = 0.0f;
        
        yield return 0;
        // Polls once per frame for up to about 4 unscaled seconds, then gives up without saving.
        while (!IsAuthenticated())
        {
            if (t > 4.0f)
            {
                yield break;
            }

            t += Time.unscaledDeltaTime;
            yield return 0;
        }
        TrySaveToCloud();
    }

    private bool IsAuthenticated()
    {
        return JalvoVio.RankingCloudAdapter.Instance.p_saveGameInstance.p_IsAuthenticated;
    }
}
