/// <summary>
/// This is the root of playerdata system, this is responsible for create PlayerData system and also
/// It creates the objects for cloud and file iolocal
/// </summary>
public class PlayerDataSystemBuilder : UnityEngine.MonoBehaviour
{
    private const string KEY = "CLOUD_DATA";

    PlayerData playerData;
    PlayerDataSaver playerDataSaver;
    PlayerDataCloudUploader playerDataCloudUploader;
    StoredData storedData;
    PlayerDataCloudBridge cloudBridge;

    private void Awake()
    {
        if (DBs.BuildSettingsDB.ResetProgressOnEachStart)
            UnityEngine.PlayerPrefs.DeleteAll();

        playerDataSaver = gameObject.GetComponent<PlayerDataSaver>();
        playerDataCloudUploader = gameObject.GetComponent<PlayerDataCloudUploader>();
        cloudBridge = gameObject.GetComponent<PlayerDataCloudBridge>();

        PlayerDataReader reader = new PlayerDataReader(UnityEngine.PlayerPrefs.GetString(KEY));
        var json = reader.ReadData();
        playerData = new PlayerData(json);

        PlayerDataFacade playerDataFacade = new PlayerDataFacadeMain(playerData);

        playerDataSaver.Init(playerDataFacade, KEY);
        playerDataCloudUploader.Init(KEY, playerDataSaver, cloudBridge);

        storedData = new StoredData();
        storedData.Init(playerDataFacade);
        playerDataFacade.Init();

        storedData.Init(StoredData.CloudData);
    }
}
