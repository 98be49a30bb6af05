// Stand-in for Firebase Dynamic Links: the event exists and no link is ever received.
using System;

namespace Firebase.DynamicLinks
{
    public class ReceivedDynamicLink
    {
        public Uri Url { get; }
    }

    public class ReceivedDynamicLinkEventArgs : EventArgs
    {
        public ReceivedDynamicLink ReceivedDynamicLink { get; }
    }

    public static class DynamicLinks
    {
        // No link ever arrives, so no handler needs keeping.
        public static event EventHandler<ReceivedDynamicLinkEventArgs> DynamicLinkReceived { add { } remove { } }
    }
}
