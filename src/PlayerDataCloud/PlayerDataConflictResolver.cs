/// <summary>
/// Chooses between the local and the cloud progress when both changed: the one further in the game wins
/// (more engineers, then a later world, then more building levels, then more cash); on a tie the cloud one.
/// </summary>
public static class PlayerDataConflictResolver
{
    public static PlayerDataFacade Resolve(PlayerDataFacade localData, PlayerDataFacade cloudData, PlayerDataFacade result)
    {
        if (Compare(localData, cloudData) > 0)
        {
            result.SetNewData(localData);
        }
        return result;
    }

    private static int Compare(PlayerDataFacade first, PlayerDataFacade second)
    {
        int compare = first.CommonVariables.Engineers.CompareTo(second.CommonVariables.Engineers);
        if (compare == 0)
            compare = first.CommonVariables.WorldID.CompareTo(second.CommonVariables.WorldID);
        if (compare == 0)
            compare = LevelsSum(first).CompareTo(LevelsSum(second));
        if (compare == 0)
            compare = first.CommonVariables.Cash.CompareTo(second.CommonVariables.Cash);
        return compare;
    }

    private static int LevelsSum(PlayerDataFacade data)
    {
        int sum = 0;
        foreach (var building in data.BuildingsProgressData)
        {
            sum += building.Level;
        }
        return sum;
    }
}
