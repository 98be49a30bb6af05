/*
 * Spins the object clockwise around Z at speed degrees per second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
    [SerializeField]
    private float speed = 1.0f;

    private void Update()
    {
        transform.Rotate(0, 0, -speed * Time.deltaTime);
    }
}
