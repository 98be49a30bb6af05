/*
 * Inspector-set presentation data for one building, keyed by ID: an icon, a name and a story text,
 * all exposed through getters only.
 */
using System;
using UnityEngine;

[Serializable]
public class BuildingVisualInfo
{
    [SerializeField]
    private int buildingID;
    [SerializeField]
    private Sprite icon;
    [SerializeField]
    private string name;
    [SerializeField]
    private string storyNote;

    public int BuildingID { get { return buildingID; } }
    public Sprite Icon { get { return icon; } }
    public string Name { get { return name; } }
    public string StoryNote { get { return storyNote; } }
}
