// The phone's native MicroAnalytics uploader (MicroProxyAndroid, MicroProxyIOS).
public interface IMicroNative
{
    void ClearAlarmAndInit(string microUrl);

    void OnApplicationGoBackgroundFocus();

    void CachePackForUpload(string json, bool sendToServer);
}
