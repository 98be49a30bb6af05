/*
 * On Awake, instantiates each listed prefab as a child of this object, then initializes the shop
 * layout refresher and then the scene builder, after all spawns.
 */
using System;
using UnityEngine;
using Sirenix.OdinInspector;
using Object = UnityEngine.Object;

public class GameSceneInitializer : MonoBehaviour
{
    [SerializeField] private System.Collections.Generic.List<Transform> objectsToSpawn;
    [SerializeField, Required] private GameSceneBuilder gameSceneBuilder;
    [SerializeField, Required] private ShopLayoutRefresher shopLayoutRefresher;

    public void Awake()
    {
        SpawnObjects();
    }

    private void SpawnObjects()
    {
        foreach (var t in objectsToSpawn)
        {
            // A failed spawn is logged and the loop goes on to the next entry.
            try
            {
                var spawnedObject = Object.Instantiate(t);
                spawnedObject.SetParent(this.gameObject.transform);
            }
            catch (Exception e)
            {
                Debug.LogError("Something went wrong! " + e);
            }
        }

        shopLayoutRefresher.Init();
        gameSceneBuilder.Init();
    }
}
