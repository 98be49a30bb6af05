// A card of the shop screen, set up by UIShopScreenVisualManager.Init.
public interface IShopItem
{
    void Init();
}
