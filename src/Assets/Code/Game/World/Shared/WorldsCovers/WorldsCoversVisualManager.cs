/*
 * Hides the cover screen of the current world. Start numbers the covers from 1 in list order.
 * Every frame, Update takes a world ID n above 0 and deactivates the cover at index n − 1, so
 * world 2 hides the second cover.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldsCoversVisualManager : MonoBehaviour
{
    [SerializeField]
    private List<BeforeUnlockScreenVisualItem> beforeUnlockScreens;

    private void Start()
    {
        int i = 1;
        foreach (BeforeUnlockScreenVisualItem item in beforeUnlockScreens)
        {
            item.Init(i);
            ++i;
        }
    }

    private void Update()
    {
        CheckUnlockScreenActivation();
    }

    private void CheckUnlockScreenActivation()
    {
        int worldID = CachedPlayerData.WorldID;

        if (worldID != 0)
        {
            if (beforeUnlockScreens[worldID - 1].gameObject.activeSelf)
            {
                beforeUnlockScreens[worldID - 1].gameObject.SetActive(false);
            }
        }
    }
}
