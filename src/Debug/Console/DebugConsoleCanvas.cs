/*
 * Switches the console canvas among three states (hidden, small panel or full console) by setting
 * two holder objects active, so at most one shows. Init builds the tabs before opening the panel.
 * Opening the console also refreshes the tab logic, and closing it returns to the panel.
 */
using UnityEngine;
using Sirenix.OdinInspector;

public class DebugConsoleCanvas : MonoBehaviour
{
    [SerializeField, Required] private GameObject panelHolder;
    [SerializeField, Required] private GameObject consoleHolder;
    [SerializeField, Required] private DebugConsoleTabsManager tabsManager;

    public void Init()
    {
        tabsManager.Init();
        ShowPanel();
    }

    public void ShowPanel()
    {
        Show(ShowType.Panel);
    }

    public void ShowConsole()
    {
        Show(ShowType.Console);
        tabsManager.Refresh();
    }

    public void ClosePanel()
    {
        Show(ShowType.Nothing);
    }

    public void CloseConsole()
    {
        Show(ShowType.Panel);
    }

    private void Show(ShowType showType)
    {
        panelHolder.SetActive(showType == ShowType.Panel);
        consoleHolder.SetActive(showType == ShowType.Console);
    }

    private enum ShowType
    {
        Nothing, Panel, Console
    }
}
