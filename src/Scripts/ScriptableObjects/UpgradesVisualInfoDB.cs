/*
 * Asset holding upgrade display entries made of a target ID, an icon and a name. Infos returns the
 * live list, and nothing checks that target IDs are unique.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class UpgradeVisualInfo
{
    [SerializeField] private int targetID;
    [SerializeField] private Sprite icon;
    [SerializeField] private string name;

    public int TargetID => targetID;
    public Sprite Icon => icon;
    public string Name => name;
}

public class UpgradesVisualInfoDB : ScriptableObject
{
    [SerializeField] private List<UpgradeVisualInfo> infos;

    public List<UpgradeVisualInfo> Infos => infos;
}
