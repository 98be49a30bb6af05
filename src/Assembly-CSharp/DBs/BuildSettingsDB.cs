/*
 * A ScriptableObject asset whose private serialized fields are set in the Unity inspector and
 * exposed only through read-only properties, so game code can read the switches but cannot change
 * them at run time. Every flag defaults to false, so an asset that never sets one leaves that mode
 * off.
 */
using JalvoVio;
using UnityEngine;

// The build's switches (DBs/BuildSettingsDB): development modes that a release build keeps off.
public class BuildSettingsDB : ScriptableObject
{
    [SerializeField]
    private bool resetProgressOnEachStart = false;
    [SerializeField]
    private bool disableCloud = false;
    [SerializeField]
    private bool inAppDummyMode = false;
    [SerializeField]
    private bool disableTutorial = false;
    [SerializeField]
    private bool analyticsDebugMode = false;
    [SerializeField]
    private bool disableMicroAnalytics = false;
    /// <summary>
    /// Starts as a new instance, so the property returns an object even if the asset never assigns
    /// one.
    /// </summary>
    [SerializeField]
    private AdAdapterSettings adAdapterSettings = new AdAdapterSettings();

    public bool ResetProgressOnEachStart { get { return resetProgressOnEachStart; } }
    public bool DisableCloud { get { return disableCloud; } }
    public bool InAppDummyMode { get { return inAppDummyMode; } }
    public bool DisableTutorial { get { return disableTutorial; } }
    public bool AnalyticsDebugMode { get { return analyticsDebugMode; } }
    public bool DisableMicroAnalytics { get { return disableMicroAnalytics; } }
    public AdAdapterSettings AdAdapterSettings { get { return adAdapterSettings; } }
}
