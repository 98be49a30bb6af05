/*
 * Holds a world ID set in the Inspector and exposes it read-only through WorldID.
 */
using UnityEngine;

public class WorldLight : MonoBehaviour
{
    [SerializeField] private int worldID;

    public int WorldID { get => worldID; }
}
