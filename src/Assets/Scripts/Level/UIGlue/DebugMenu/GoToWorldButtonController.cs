/*
 * Debug button that reads a one-based world number from a text field and jumps to that world by
 * its zero-based index.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class GoToWorldButtonController : MonoBehaviour
{
    [SerializeField] Text worldIDtext;
    
    public void OnClick()
    {
        // An unparsable entry leaves the value at 0, and the lower clamp raises it to 1. Example:
        // with LastWorldID 4, an input of 9 is clamped to 5, which gives index 4.
        int.TryParse(worldIDtext.text, out int worldIDparsed);
        if (worldIDparsed - 1 > DBs.CommonSettings.LastWorldID) { worldIDparsed = DBs.CommonSettings.LastWorldID + 1; }
        if (worldIDparsed < 1) { worldIDparsed = 1; }
        DebugMethods.GoToWorld(worldIDparsed - 1);
    }
}
