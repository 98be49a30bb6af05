// Stand-in for Fabric Crashlytics: a requested crash or non-fatal is logged, the game does not crash and nothing is reported.
using UnityEngine;

namespace Fabric.Crashlytics
{
    public static class Crashlytics
    {
        public static void Crash() { Debug.LogWarning("Crashlytics.Crash: a test crash was requested (not crashing)"); }
        public static void ThrowNonFatal() { Debug.LogWarning("Crashlytics.ThrowNonFatal: a test non-fatal was requested"); }
    }
}
