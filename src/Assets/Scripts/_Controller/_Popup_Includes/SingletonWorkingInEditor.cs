/*
 * Generic singleton base that keeps the first instance of each T to wake and destroys the
 * GameObjects of later ones. Outside play mode in the editor, Instance searches the scene instead.
 * Only the kept instance runs Awakened.
 */
using UnityEngine;

public abstract class SingletonWorkingInEditor<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance {
        get {
            if (PlatformRecognition.IsEditor && !PlatformRecognition.IsPlaying) {
                return FindObjectOfType<T>();
            }

            return _instance;
        }
    }

    private static T _instance;

    public void Awake()
    {
        if (_instance != null) {
            Destroy(base.gameObject);
            return;
        }

        if (!(this is T)) {
            Debug.LogError("Error type");
        }

        _instance = base.gameObject.GetComponent<T>();
        Awakened();
    }

	protected virtual void Awakened()
    {
    }
}
