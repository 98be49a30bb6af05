/*
 * Spawns the debug console canvas under this object when the device is allowed. Start waits one
 * frame and then one real-time second before the first check, so by then the asynchronous Android
 * package check has had a second to report. Later TryShowConsolePanel calls reuse the spawned
 * canvas and reopen its panel, and a refused check does nothing.
 */
using System.Collections;
using UnityEngine;
using Sirenix.OdinInspector;

public class DebugConsoleManager : Singleton<DebugConsoleManager>
{
    [SerializeField, Required] private DebugConsoleAllowedDevices allowedDevices; 
    [SerializeField, Required] private GameObject consoleCanvasPrefab;
    private DebugConsoleCanvas consoleCanvas;
    
    private void Start()
    {
        StartCoroutine(TryShowConsoleCor());
    }

    IEnumerator TryShowConsoleCor()
    {
        yield return null;
        // A real-time wait still passes while Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(1);
        TryShowConsolePanel();
    }
    
    public void TryShowConsolePanel()
    {
        if (IsConsoleAllowed())
        {
            if (consoleCanvas == null)
            {
                SpawnAndShowConsolePanel();
            }
            else
            {
                consoleCanvas.ShowPanel();
            }
        }
    }

    public bool IsConsoleAllowed()
    {
        return allowedDevices.IsCurrentDeviceAllowed();
    }
    
    private void SpawnAndShowConsolePanel()
    {
        var consoleCanvasObject = Instantiate(consoleCanvasPrefab, transform);
        consoleCanvas = consoleCanvasObject.GetComponent<DebugConsoleCanvas>();
        consoleCanvas.Init();
        
    }
}
