/*
 * Pulses the attached light's intensity between 0 and 1 with a cosine whose period is duration
 * seconds.
 */
using UnityEngine;

public class light_flickering : MonoBehaviour
{
    public Light lt;
    public float duration = 1f;

    // Use this for initialization
    void Start()
    {
        lt = GetComponent<Light>();
    }

    void Update()
    {
        float t = Time.time / duration * 2.0F * Mathf.PI;
        float intensity = Mathf.Cos(t) * 0.5F + 0.5F;
        lt.intensity = intensity;
    }
}
