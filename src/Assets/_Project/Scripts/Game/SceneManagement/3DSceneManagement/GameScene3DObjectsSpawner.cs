/*
 * Singleton that answers each UI-independent spawn event by replacing the current world's scene
 * objects with the entry whose WorldID matches, parented under itself. It subscribes in Awakened
 * and unsubscribes in OnDestroy.
 */
using System;
using System.Linq;
using Sirenix.OdinInspector;
using IdleCore;
using UnityEngine;
using Object = UnityEngine.Object;

public class GameScene3DObjectsSpawner : Singleton<GameScene3DObjectsSpawner>
{
    [SerializeField, Required] private System.Collections.Generic.List<GameScene3DObjects> gameScene3dObjects;
    
    private GameScene3DObjects current3dObjects;
    
    public GameScene3DObjects Current3dObjects => current3dObjects;

    protected override void Awakened()
    {
        CoreEventsUnityImpl.OnUIIndependentSpawnAction += SpawnObjects;
	}

    private void OnDestroy()
    {
        CoreEventsUnityImpl.OnUIIndependentSpawnAction -= SpawnObjects;
    }

    private void SpawnObjects(int worldID)
    {
        if (current3dObjects != null)
        {
            Object.Destroy(current3dObjects.gameObject);
        }
        // With no matching entry, FirstOrDefault yields null and Instantiate throws.
        current3dObjects =
            Instantiate(gameScene3dObjects.FirstOrDefault(x => x.WorldID == worldID), this.transform);
    }
}
