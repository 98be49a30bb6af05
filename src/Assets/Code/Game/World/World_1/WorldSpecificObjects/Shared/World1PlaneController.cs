/*
 * Sets the animator bool planeAnimation to true once, on Awake.
 */
using UnityEngine;

public class World1PlaneController : MonoBehaviour
{
    [SerializeField]
    private Animator planeAnimator;

    void Awake()
    {
        planeAnimator.SetBool("planeAnimation", true);
    }
}
