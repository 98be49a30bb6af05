/*
 * Holds a serialized body object reference, and its per-frame Update does nothing.
 */
using UnityEngine;

public class DebugButtonController : MonoBehaviour
{
	[SerializeField]
	GameObject body;

	void Update()
	{
	}
}
