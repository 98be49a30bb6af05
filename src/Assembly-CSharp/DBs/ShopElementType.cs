// The kinds of shop cards: in-app packs, products for premium currency, and special offers.
public enum ShopElementType
{
    IAP,
    Premium,
    Special
}
