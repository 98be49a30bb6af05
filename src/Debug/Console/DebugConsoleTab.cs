/*
 * A tab button. Init stores the owning manager and the tab ID and shows the ID as its label, and
 * OnButton selects that ID through the manager.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class DebugConsoleTab : MonoBehaviour
{
    [SerializeField, Required] private Text text;
    private DebugConsoleTabsManager tabsManager;
    private string tabID;

    public void Init(DebugConsoleTabsManager tabsManager, string tabID)
    {
        this.tabsManager = tabsManager;
        this.tabID = tabID;
        text.text = tabID;
    }
    
    public void OnButton()
    {
        tabsManager.SelectTab(tabID);
    }
}
