// What the saver reads from the player data: whether it changed since the last save, and its document.
public interface ISaveable
{
    bool NeedSave { get; }
    PlayerDataContainer Data { get; }
    void OnSaved();
}
