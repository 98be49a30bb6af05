/*
 * Debug button whose click handler calls DebugMethods.RemovePrefs.
 */
using UnityEngine;

public class PrefsResetButtonController : MonoBehaviour
{
    public void OnClick()
    {
        DebugMethods.RemovePrefs();
    }
}
