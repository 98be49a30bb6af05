/*
 * Keeps a debug-only world index, held between 0 and 5 when set through ChangeWorldID, plus an
 * on/off flag.
 */
using UnityEngine;

public static class DebugDisplayWorldInGame
{
    public static int debugDisplayWorldID = 0;
    public static void ChangeWorldID(int newWorldID)
    {
        debugDisplayWorldID = Mathf.Clamp(newWorldID, 0, 5);
    }
    public static bool useDebugDisplayedWorldInGame = false;
    public static void RefreshWorld()
    {
        
    }
}
