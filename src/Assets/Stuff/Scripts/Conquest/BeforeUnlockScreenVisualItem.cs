/*
 * Shows the unlock-available object only for the world right after the player's current one and
 * the previous-world-needed object otherwise, rechecking each frame while enabled; for example,
 * current world 2 enables unlock only on the item with worldID 3.
 */
using UnityEngine;

public class BeforeUnlockScreenVisualItem : MonoBehaviour
{
    [SerializeField] private GameObject unlockAvailable;
    [SerializeField] private GameObject neeedToUnlockPreviousWorld;
    private int worldID;
    
    public void Init(int worldID)
    {
        this.worldID = worldID;
        // Starts in the locked look until the first Update applies the real state.
        SetUnlockAvailability(false);
    }

    void Update()
    {
        if (CachedPlayerData.WorldID + 1 == worldID)
        {
            SetUnlockAvailability(true);
        }
        else
        {
            SetUnlockAvailability(false);
        }
    }

    private void SetUnlockAvailability(bool state)
    {
        unlockAvailable.SetActive(state);
        neeedToUnlockPreviousWorld.SetActive(!state);
    }
}
