/*
 * Pulses this renderer's material emission in yellow, with brightness ping-ponging between 0 and
 * 0.8 over time.
 */
using UnityEngine;

public class flickering : MonoBehaviour {

    [SerializeField] private Material mat;
    private Renderer renderer;
    
    void Start () {
        renderer = GetComponent<Renderer>();

    }


    void Update () {
        
        // Renderer.material returns this renderer's own instance, so other objects sharing the
        // material are not affected.
        Material mat = renderer.material;
        float emission = Mathf.PingPong (Time.time + (Mathf.Cos(Time.time) * Mathf.Log(Time.time)), 0.8f);
        Color baseColor = Color.yellow;
        Color finalColor = baseColor * Mathf.LinearToGammaSpace (emission);
        
        mat.SetColor ("_EmissionColor", finalColor);
    }
}
