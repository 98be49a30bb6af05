/*
 * Destroys its object on Awake unless in the editor with a notch reported.
 */
using UnityEngine;

public class IPhoneXOverlay : MonoBehaviour
{
    private void Awake()
    {
        if(!PlatformRecognition.IsEditor || !PlatformRecognition.HasIphoneNotch)
            Destroy(gameObject);
    }
}
