using UnityEngine;

// Singleton base of BannerAnimationController.
public abstract class DoubleSingletonFixMe<T> : Singleton<T> where T : MonoBehaviour
{
}
