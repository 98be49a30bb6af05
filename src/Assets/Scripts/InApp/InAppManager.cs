/*
 * A scene singleton that picks and spawns the real purchase backend. The first instance clones
 * either the dummy or the Unity IAP prefab as a child, hands it the UI, and publishes it as
 * Instance. Any later InAppManager destroys its own GameObject.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class InAppManager : MonoBehaviour
{
    public InAppManagerUI ui;
    public InAppManager_UnityIAP unityIAP;
    public InAppManager_Dummy dummy;

    public static IInAppManager Instance;

    private void Awake()
    {
        if (Instance == null)
        {
            var manager = GetManager();
            manager.Init(ui);
            Instance = manager;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private InAppManager_Base GetManager()
    {
        // The dummy backend is used in the editor and whenever the build settings enable dummy
        // mode.
        if (DBs.BuildSettingsDB.InAppDummyMode || PlatformRecognition.IsEditor)
        {
            return InstantiateManager(dummy);
        }

        return InstantiateManager(unityIAP);
    }

    private InAppManager_Base InstantiateManager(InAppManager_Base managerComponent)
    {
        // Instantiate runs the clone's Awake before Init is called, so the backend has no ui
        // reference during its Awake.
        var instance = Instantiate(managerComponent.gameObject, transform);
        return instance.GetComponent<InAppManager_Base>();
    }
}
