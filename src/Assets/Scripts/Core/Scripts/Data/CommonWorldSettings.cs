/*
 * An asset listing per-world settings; the getter returns that list itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommonWorldSettings : ScriptableObject
{
    [SerializeField]
    private List<WorldSettings> worldSettings;

    public List<WorldSettings> WorldSettings { get { return worldSettings; } }
}
