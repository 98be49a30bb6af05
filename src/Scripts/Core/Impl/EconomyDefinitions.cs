namespace IdleCore
{
    /// <summary>
    /// The economy's definitions (the world tables and the bonuses' rules), as UpgradesManager keeps them
    /// </summary>
    interface EconomyDefinitions
    {
    }
}
