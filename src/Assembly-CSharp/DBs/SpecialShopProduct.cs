// The shop's special offers.
public enum SpecialShopProduct
{
    ClockAccelerator,
    DailyGift,
    GemsStack
}
