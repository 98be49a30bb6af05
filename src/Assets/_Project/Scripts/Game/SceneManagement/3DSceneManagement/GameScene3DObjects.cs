/*
 * Tags a set of scene objects with a world ID and exposes two required holder transforms for other
 * code to use.
 */
using UnityEngine;
using Sirenix.OdinInspector;

public class GameScene3DObjects : MonoBehaviour
{
    [SerializeField] private int worldID;
    [SerializeField, Required] private Transform planesHolder;
    [SerializeField, Required] private Transform upgradesHolder;

    public int WorldID => worldID;
    public Transform PlanesHolder => planesHolder;
    public Transform UpgradesHolder => upgradesHolder;
}
