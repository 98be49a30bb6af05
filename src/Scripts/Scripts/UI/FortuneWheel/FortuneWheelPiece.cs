/*
 * Fortune wheel segment holding an inspector-set multiplier, 2 by default.
 */
using UnityEngine;

public class FortuneWheelPiece : MonoBehaviour 
{
	[SerializeField]
	int multiplier = 2;

	public int Multiplier {
		get {
			return multiplier;
		}
	}
}
