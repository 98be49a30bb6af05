/*
 * Tracks the screen planes and upgrades of the 3D objects currently held by
 * GameScene3DObjectsSpawner: each spawn event rebuilds both lists from the holders' children,
 * indexed by child order, and hides them. The other methods read these lists and holders, so they
 * need at least one Refresh first.
 */
using System.Collections.Generic;
using System.Linq;
using IdleCore;
using UnityEngine;

public class ScreenElementsController : Singleton<ScreenElementsController>
{
    private GameScene3DObjectsSpawner objects3dController;
    
    private Transform planesHolder;
    private Transform upgradesHolder;
    private List<ScreenPlane> screenPlanes = new List<ScreenPlane>();
    private List<ScreenUpgrade> screenUpgrades = new List<ScreenUpgrade>();

    protected override void Awakened()
    {
        objects3dController = FindObjectOfType<GameScene3DObjectsSpawner>();
        // Subscribed here and removed in OnDestroy, so a destroyed instance gets no later spawn
        // events.
        CoreEventsUnityImpl.OnUIIndependentSpawnAction += Refresh;
    }

    private void OnDestroy()
    {
        CoreEventsUnityImpl.OnUIIndependentSpawnAction -= Refresh;
    }

    public void SetActivePlane(int id, bool isActive)
    {
        screenPlanes[id].gameObject.SetActive(isActive);
    }

    public ScreenPlane GetPlane(int id)
    {
        return screenPlanes[id];
    }

    public ScreenUpgrade GetUpgrade(int id)
    {
        return screenUpgrades[id];
    }

    private void Refresh(int worldID)
    {
        planesHolder = objects3dController.Current3dObjects.PlanesHolder;
        upgradesHolder = objects3dController.Current3dObjects.UpgradesHolder;
        var worldName =
            DBs.UIThemeDB.Themes.FirstOrDefault(x => x.WorldID == worldID).WorldName.ToUpperCamelCase();
        screenPlanes = new List<ScreenPlane>();
        for (int i = 0; i < planesHolder.childCount; i++)
        {
            // Child i becomes id i; a child without ScreenPlane adds a null entry.
            screenPlanes.Add(planesHolder.GetChild(i).GetComponent<ScreenPlane>());
        }
        screenUpgrades = new List<ScreenUpgrade>();
        for (int i = 0; i < upgradesHolder.childCount; i++)
        {
            screenUpgrades.Add(upgradesHolder.GetChild(i).GetComponent<ScreenUpgrade>());
        }
        // After a rebuild, every plane and the upgrades holder start hidden, while the planes
        // holder keeps its state.
        SetAllPlanesActive(false);
        SetUpgradesActive(false);
    }

    public void SetUpgradesActive(bool isActive)
    {
        upgradesHolder.gameObject.SetActive(isActive);
    }

    public void SetPlanesActive(bool isActive)
    {
        planesHolder.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// Toggles each plane's own object, unlike SetPlanesActive, which toggles only the holder.
    /// </summary>
    public void SetAllPlanesActive(bool isActive)
    {
        foreach (var plane in screenPlanes)
        {
            plane.gameObject.SetActive(isActive);
        }
    }
}
