// The in-app packs the store sells for money.
public enum InAppProduct
{
    Wallet,
    Backpack,
    TreasureChest
}
