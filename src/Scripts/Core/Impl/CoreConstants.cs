namespace IdleCore
{
    public static class CoreConstants
    {
        // One boost per TemporaryBoostType.
        public const int TEMPORARY_BOOSTS_COUNT = 2;
    }
}
