/*
 * Exposes an integer multiplier set in the inspector as a read-only property.
 */
using UnityEngine;

public class FortuneWheelMultiplierMultiplier : MonoBehaviour
{
    [SerializeField]
    private int multiplier;

    public int Multiplier { get { return multiplier; } }
}
