// Keeps the UI's refreshable items and applies the theme to them.
public interface RefreshableItemsManager
{
    void RegisterRefreshableItem(UIRefreshableItem item);
    void UnregisterRefreshableItem(UIRefreshableItem item);
}
