namespace IdleCore
{
    // The temporary income boosts, by their index in CommonVariables.TemporaryBoostsData.
    public enum TemporaryBoostType
    {
        FortuneWheel = 0,
        BoostCoins = 1
    }
}
