/*
 * An asset holding the building visual entries; Infos returns the list itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildingsVisualInfoDB : ScriptableObject
{
    [SerializeField]
    private List<BuildingVisualInfo> infos;

    public List<BuildingVisualInfo> Infos { get { return infos; } }
}
