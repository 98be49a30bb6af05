/*
 * Spins the object about Z every frame, speed degrees per second.
 */
using UnityEngine;
using Sirenix.OdinInspector;

public class UILoadingArrow : MonoBehaviour
{
    [SerializeField]
    private float speed;

    private void Update()
    {
        transform.Rotate(0, 0, speed * Time.deltaTime);
    }
}
