using UnityEngine;

public class MicroAnalyticsDisabler : MonoBehaviour
{
    public void Init() {
        if (DeviceData.HasValueInstallTime
            && (LandaTia.UtcNow - DeviceData.InstallTime).TotalSeconds >= 30.0) {
            return;
        }

        if (DBs.BuildSettingsDB.DisableMicroAnalytics) {
            DeviceData.DisableMicroAnalytics = true;
        }
    }
}
