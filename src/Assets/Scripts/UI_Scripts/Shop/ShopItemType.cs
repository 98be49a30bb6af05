// The shop's cards, in-app packs first, then the products for gems, then the special offers.
public enum ShopItemType
{
    Wallet,
    Backapack,
    Treasure,
    ExtraEnginners,
    PocketBooster,
    TimeSkipper,
    ClockAccelerator,
    DailyGift,
    GemsStack
}
