namespace IdleCore
{
    /// <summary>
    /// The saved research levels, as UpgradesManager keeps them
    /// </summary>
    interface UpgradesManagement
    {
    }
}
