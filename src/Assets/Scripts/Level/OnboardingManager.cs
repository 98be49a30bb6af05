/*
 * Declares an empty type deriving from the project's Singleton base, with itself as the type
 * argument.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class OnboardingManager : Singleton<OnboardingManager>
{
}
