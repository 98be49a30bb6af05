// The products the shop sells for premium currency (gems).
public enum PremiumShopProduct
{
    ExtraEngineers,
    PocketBooster,
    TimeSkipper
}
