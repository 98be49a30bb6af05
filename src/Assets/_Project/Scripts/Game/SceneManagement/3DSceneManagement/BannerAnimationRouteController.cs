/*
 * Exposes an inspector-assigned animator controller for other components to read.
 */
using UnityEngine;

public class BannerAnimationRouteController : MonoBehaviour
{
    [SerializeField] private RuntimeAnimatorController animationController;

    public RuntimeAnimatorController AnimationController => animationController;
}
