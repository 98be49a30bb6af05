/*
 * Logs each Firebase dynamic link the app receives, along with its sender, for as long as this
 * component exists.
 */
using UnityEngine;
using Firebase.DynamicLinks;

public class ForUTMChannelTesting : MonoBehaviour
{
    private void Awake()
    {
        DynamicLinks.DynamicLinkReceived += OnDynamicLink;
    }

    private void OnDestroy()
    {
        // This matches the Awake subscription, so the static event stops calling into a destroyed
        // component.
        DynamicLinks.DynamicLinkReceived -= OnDynamicLink;
    }

    private void OnDynamicLink(object sender, ReceivedDynamicLinkEventArgs args)
    {
        Debug.LogWarning("XXXXXXXXXXXXXX");
        // Display the dynamic link received by the application.
        Debug.LogFormat("Received dynamic link {0} ;;; {1}", args.ReceivedDynamicLink.Url.OriginalString, sender.ToString());
    }
}
