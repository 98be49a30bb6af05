using UnityEngine;

public class MicroProxyAndroid : IMicroNative
{
    private AndroidJavaObject microProxy;

    public MicroProxyAndroid () {

    }

    public void ClearAlarmAndInit (string microUrl) {
        microProxy = new AndroidJavaObject("com.telrenex.microsupport.MicroNative");
        microProxy.Call("ClearAlarmAndInit", microUrl);
    }

    public void OnApplicationGoBackgroundFocus () {
        microProxy.Call("OnApplicationGoBackgroundFocus");
    }

    public void CachePackForUpload (string json, bool sendToServer) {
        microProxy.Call("CachePackForUpload", json, sendToServer);
    }
}
