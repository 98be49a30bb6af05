/*
 * Keeps one spawned world under this transform. SpawnWorld destroys the current instance,
 * instantiates worlds[worldID] as a child at unit scale and remembers it.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;

public class WorldVisualManager : MonoBehaviour
{
    [SerializeField, Required]
    List<GameObject> worlds;

    private GameObject currentWorld;

    public void SpawnWorld(int worldID)
    {
        if (currentWorld != null)
        {
            Destroy(currentWorld);
        }

        GameObject w = Instantiate(worlds[worldID], transform);
        w.transform.localScale = Vector3.one;
        currentWorld = w;
    }
}
