using UnityEngine;

public class MicroProxyIOS : IMicroNative
{
    public MicroProxyIOS () {

    }

    public void ClearAlarmAndInit (string microUrl) {

    }

    public void OnApplicationGoBackgroundFocus () {

    }

    public void CachePackForUpload (string json, bool sendToServer) {

    }
}
