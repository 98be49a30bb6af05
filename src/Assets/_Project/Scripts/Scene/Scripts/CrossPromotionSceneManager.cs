/*
 * Empty component used as the cross-promotion initializer's manager type.
 */
using UnityEngine;

public class CrossPromotionSceneManager : MonoBehaviour
{
}
