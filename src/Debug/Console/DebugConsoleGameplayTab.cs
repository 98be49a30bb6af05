/*
 * Empty component with no fields or behaviour of its own.
 */
using UnityEngine;

public class DebugConsoleGameplayTab : MonoBehaviour
{

}
