/*
 * Serializable trio of colors named r, g and b, each magenta unless set by the constructor or by
 * serialized data.
 */
using System;
using UnityEngine;

[Serializable]
public class UITheme3ColorsObject
{
    public Color r = Color.magenta;
    public Color g = Color.magenta;
    public Color b = Color.magenta;
    
    public UITheme3ColorsObject() { }
    
    public UITheme3ColorsObject(Color r, Color g, Color b)
    {
        this.r = r;
        this.g = g;
        this.b = b;
    }
}
