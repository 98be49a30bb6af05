/// <summary>
/// Exposes the most recently constructed instance's playerData statically, for setting values and
/// locking; before any construction these calls hit a null instance.
/// </summary>
public class PlayerDataFacadeMain: PlayerDataFacade
{
    static PlayerDataFacadeMain instance;  
    
    public PlayerDataFacadeMain(PlayerData playerData):
        base(playerData)
    {
        instance = this;
    }

    public static void SetDirty<T>(string key, T data)
    {
        instance.playerData.SetValue(key, data);
    }

    public static void Lock()
    {
        instance.playerData.Lock();
    }

    public static void Unlock()
    {
        instance.playerData.Unlock();
    }
}
