/*
 * Holds Golden Age screen planes and upgrades wired in the inspector. Refresh, also an inspector
 * button, rebuilds both lists from the holders' children and has each element re-read its camera
 * and type.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using IdleCore;
using UnityEngine;

public class ScreenElementsControllerGA : Singleton<ScreenElementsController>
{
    [SerializeField, Required] private Transform planesHolder;
    [SerializeField, Required] private Transform upgradesHolder;
    [SerializeField, Required] private List<ScreenPlaneGoldenAge> screenPlanesGA;
    [SerializeField, Required] private List<ScreenUpgradeGA> screenUpgrades;

    public void SetActivePlane(int id, bool isActive)
    {
        screenPlanesGA[id].gameObject.SetActive(isActive);
    }

    public ScreenPlaneGoldenAge GetPlane(int id)
    {
        return screenPlanesGA[id];
    }

    public ScreenUpgradeGA GetUpgrade(int id)
    {
        return screenUpgrades[id];
    }

    /// <summary>
    /// Ids become child indexes, so reordering children in the hierarchy changes which element an
    /// id returns.
    /// </summary>
    [Button]
    public void Refresh()
    {
        screenPlanesGA = new List<ScreenPlaneGoldenAge>();
        for (int i = 0; i < planesHolder.childCount; i++)
        {
            screenPlanesGA.Add(planesHolder.GetChild(i).GetComponent<ScreenPlaneGoldenAge>());
            // Each entry sets its camera and type right after being listed.
            screenPlanesGA[i].Refresh();
        }
        screenUpgrades = new List<ScreenUpgradeGA>();
        for (int i = 0; i < upgradesHolder.childCount; i++)
        {
            screenUpgrades.Add(upgradesHolder.GetChild(i).GetComponent<ScreenUpgradeGA>());
            screenUpgrades[i].Refresh();
        }
    }

    /// <summary>
    /// Toggles the whole holder; the individual upgrades keep their own active state.
    /// </summary>
    public void SetUpgradesActive(bool isActive)
    {
        upgradesHolder.gameObject.SetActive(isActive);
    }

    public void SetPlanesActive(bool isActive)
    {
        planesHolder.gameObject.SetActive(isActive);
    }
}
