/*
 * Debug helper: Q and W step the I2 localization language backward and forward through all
 * language codes, wrapping at both ends, and local notifications are rescheduled after each
 * change.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

public class TestLanguageSelect : MonoBehaviour
{
    private List<string> codes;

    private void Awake()
    {
        codes = LocalizationManager.GetAllLanguagesCode();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Q)) {
            int currIndex = codes.IndexOf(LocalizationManager.CurrentLanguageCode);
            currIndex--;
            if (currIndex == -1) {
                currIndex = codes.Count - 1;
            }
            SelectLanguage(currIndex);
        }
        if (Input.GetKeyDown(KeyCode.W)) {
            int currIndex = codes.IndexOf(LocalizationManager.CurrentLanguageCode);
            // If the current code is not in the list, IndexOf gives -1, so W selects the first
            // code.
            currIndex = (currIndex + 1) % codes.Count;
            SelectLanguage(currIndex);
        }
    }

    private void SelectLanguage(int index)
    {
        LocalizationManager.CurrentLanguageCode = codes[index];
        // One index reads both GetAllLanguages and codes, so the two lists must share the same
        // order.
        Debug.Log("Current language = " + LocalizationManager.GetAllLanguages()[index] + "   " + codes[index]);
        
        LocalNotificationController.Instance.Reschedule();
    }
}
