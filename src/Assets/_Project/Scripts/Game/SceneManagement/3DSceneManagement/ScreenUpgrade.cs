/*
 * Links a screen upgrade to its camera and ScreenUpgradeType, set by Refresh from a child Camera
 * and the object's name.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

public class ScreenUpgrade : MonoBehaviour
{
    [SerializeField] private ScreenUpgradeType type;
    [SerializeField, Required] private Camera cam;

    public Camera Camera => cam;

    [Obsolete("Use this method only for initializing!")]
    public void Refresh(string worldName)
    {
        cam = transform.GetComponentInChildren<Camera>();
        string newName = transform.name;
        // Every occurrence of worldName is removed, and Enum.Parse throws if the rest matches no
        // member.
        newName = newName.Replace(worldName, string.Empty);
        type = (ScreenUpgradeType)Enum.Parse(typeof(ScreenUpgradeType), newName);
    }
}
