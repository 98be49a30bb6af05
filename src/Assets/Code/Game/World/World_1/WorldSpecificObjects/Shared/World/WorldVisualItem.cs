/*
 * Declares no members; attaching it adds only its type to a GameObject.
 */
using UnityEngine;

public class WorldVisualItem : MonoBehaviour
{
}
