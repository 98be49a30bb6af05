/*
 * Builds one tab per child of tabContentsHolder and uses each child's object name as the tab ID.
 * Buttons are spawned under this object, while the content children stay where they are. Selecting
 * a tab activates only the matching children, sets the title text to the ID and refreshes the
 * console logic.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class DebugConsoleTabsManager : MonoBehaviour
{ 
    [SerializeField, Required] private GameObject tabPrefab;
    [SerializeField, Required] private Transform tabContentsHolder;
    [SerializeField, Required] private Text tabNameText;
    [SerializeField, Required] private DebugConsoleLogic consoleLogic;
   
    List<TabInfo> tabs = new List<TabInfo>();
    
    public void Init()
    {
        SpawnTabs();
        // Needs at least one content child; with none, tabs[0] throws.
        SelectTab(tabs[0].tabID);
    }
    
    public void SelectTab(string tabID)
    {
        // Children with the same name share an ID, so selecting it activates every child with that
        // name.
        tabs.ForEach(x => x.contentHolder.SetActive(x.tabID == tabID));
        tabNameText.text = tabID;
        Refresh();
    }

    public void Refresh()
    {
        consoleLogic.Refresh();
    }

    private void SpawnTabs()
    {
        for (int i = 0; i < tabContentsHolder.childCount; i++)
        {
            var contentHolder = tabContentsHolder.GetChild(i).gameObject;
            string tabID = contentHolder.name;
            
            var tabObject = Instantiate(tabPrefab, transform);
            tabObject.GetComponent<DebugConsoleTab>().Init(this, tabID);
            
            tabs.Add(new TabInfo(tabID, contentHolder));
        }
    }

    private class TabInfo
    {
        public string tabID;
        public GameObject contentHolder;

        public TabInfo(string tabID, GameObject contentHolder)
        {
            this.tabID = tabID;
            this.contentHolder = contentHolder;
        }
    }
}
