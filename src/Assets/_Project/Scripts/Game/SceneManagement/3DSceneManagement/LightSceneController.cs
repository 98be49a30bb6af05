/*
 * Keeps one light instance for the current world: it spawns the light for the cached world ID on
 * Awake, then swaps it on every UI-independent spawn event until destroyed.
 */
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;
using IdleCore;
using UnityEngine;
using Object = UnityEngine.Object;

public class LightSceneController : MonoBehaviour
{
    [SerializeField, Required] private List<WorldLight> worldLights;

    private WorldLight currentLight;

    private void Awake()
    {
        var worldID = CachedPlayerData.WorldID;
        SpawnLight(worldID);
        CoreEventsUnityImpl.OnUIIndependentSpawnAction += SpawnLight;
    }

    private void OnDestroy()
    {
        CoreEventsUnityImpl.OnUIIndependentSpawnAction -= SpawnLight;
    }

    private void SpawnLight(int worldID)
    {
        if (currentLight != null)
        {
            // Destroy is deferred to frame end, so the old and new lights briefly coexist.
            Object.Destroy(currentLight.gameObject);
        }
        currentLight =
            Instantiate(worldLights.FirstOrDefault(x => x.WorldID == worldID), this.transform);
    }
}
