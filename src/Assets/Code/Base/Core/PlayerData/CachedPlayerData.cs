/*
 * Copies the world ID, the engineer count and each building's level from StoredData.CloudData into
 * static members. Init fills this cache and OnCloudLoaded refills it. The setters change only the
 * cache, never the saved document.
 */
using System.Collections.Generic;

/// <summary>
/// The saved values read every frame (world, engineers, building levels), kept outside the save document
/// </summary>
public class CachedPlayerData
{
    /// <summary>
    /// Static, so it is shared by all instances; Init clears it before refilling, so a building
    /// missing from the new data does not keep an old level.
    /// </summary>
    private static readonly Dictionary<int, int> buildingLevels = new Dictionary<int, int>();

    public static int WorldID { get; set; }

    public static double EngineersCount { get; set; }

    public static int GetBuildingLevel(int buildingID)
    {
        // An unknown ID, for example one read before Init runs, reads as level 0.
        return buildingLevels.TryGetValue(buildingID, out int level) ? level : 0;
    }

    public static void SetBuildingLevel(int buildingID, int level)
    {
        buildingLevels[buildingID] = level;
    }

    public void Init()
    {
        var data = StoredData.CloudData;
        WorldID = data.CommonVariables.WorldID;
        EngineersCount = data.CommonVariables.Engineers;
        buildingLevels.Clear();
        foreach (var building in data.BuildingsProgressData)
        {
            buildingLevels[building.ID] = building.Level;
        }
    }

    public void OnCloudLoaded()
    {
        Init();
    }
}
