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
        DynamicLinks.DynamicLinkReceived -= OnDynamicLink;
    }

    private void OnDynamicLink(object arg1, ReceivedDynamicLinkEventArgs args)
    {
        var receivedDynamicLinkEventArgs = args;
        Debug.LogWarning("XXXXXXXXXXXXXX");
        // Display the dynamic link received by the application.
        Debug.LogFormat("Received dynamic link {0} ;;; {1}", receivedDynamicLinkEventArgs.ReceivedDynamicLink.Url.OriginalString, arg1.ToString());
    }
}
