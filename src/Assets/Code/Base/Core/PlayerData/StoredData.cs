/// <summary>
/// Access to game cloud data and cached game data
/// </summary>
public class StoredData
{
    public static PlayerDataFacade CloudData { get; private set; }

    public static CachedPlayerData CachedPlayerData { get; private set; }

    public void Init(PlayerDataFacade playerDataFacade)
    {
        CloudData = playerDataFacade;
        CachedPlayerData = new CachedPlayerData();

        CachedPlayerData.Init();

        isInitialized = true;
    }

    public static bool IsInitialized => isInitialized;

    static bool isInitialized = false;
}
