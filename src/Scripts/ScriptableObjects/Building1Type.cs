// The buildings of a world, by their place in it (the economy tables name them b1..b10).
public enum Building1Type
{
    Parking,
    Bar,
    GasFutureStation,
    StripClub,
    ArmsShop,
    TlikDisco,
    Pawnshop,
    HotDog,
    Motel,
    TunChiakoCenter
}
