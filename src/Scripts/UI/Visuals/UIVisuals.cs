/*
 * Asset listing UIVisualInfo entries; the property returns the serialized list itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIVisuals : ScriptableObject
{
    [SerializeField] private List<UIVisualInfo> uiVisualInfos;
    public List<UIVisualInfo> UIVisualInfos { get { return uiVisualInfos; } }
}
