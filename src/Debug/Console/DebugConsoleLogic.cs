/*
 * Backs the console's buttons: the tabs manager calls Refresh, whose body is empty, and one button
 * clears cloud player data.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class DebugConsoleLogic : MonoBehaviour
{
    [SerializeField, Required] private Text experimentVariationText;
    [SerializeField, Required] private InputField experimentVariationInputField;
    
    public void Refresh()
    {
    }

    public void OnClearCloudDataButton()
    {
        PlayerDataCloudBridge.Instance.ClearCloudData();
    }
}
