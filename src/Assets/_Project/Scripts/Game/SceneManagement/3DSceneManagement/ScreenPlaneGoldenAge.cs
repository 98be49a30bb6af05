/*
 * Links a Golden Age screen plane to its camera and type, set by Refresh from a child Camera and
 * the object's name.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

public class ScreenPlaneGoldenAge : MonoBehaviour
{
    [SerializeField] private ScreenPlaneType type;
    [SerializeField, Required] private Camera cam;

    public Camera Camera => cam;

    [Obsolete("Use this method only for initializing!")]
    public void Refresh()
    {
        cam = transform.GetComponentInChildren<Camera>();
        string newName = transform.name;
	    // For example, HangarGoldenAge leaves Hangar to parse.
	    newName = newName.Replace("GoldenAge", string.Empty);
        type = (ScreenPlaneType)Enum.Parse(typeof(ScreenPlaneType), newName);
    }
}
