using UnityEngine;

// A wiggle that draws the eye to its object: it swings around its z axis and settles back.
public class RotationAnimation : BaseAnimation
{
    [SerializeField]
    private float maxAngle = 10f;

    [SerializeField]
    private int swings = 3;

    protected override void Animate(float phase)
    {
        // A sine with swings full cycles, damped linearly to 0. With swings 3 and maxAngle 10,
        // phase 1/12 gives sin(π/2)·10·(11/12) ≈ 9.17°, and phase 1 gives 0°.
        float angle = Mathf.Sin(phase * swings * 2 * Mathf.PI) * maxAngle * (1 - phase);
        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
    }
}
