/*
 * Steps the game language forward or back through LocalizationHelper.LanguageCode and refreshes
 * the settings language label. A button handler turns the current code into an enum name by
 * swapping '-' for '_', moves one step with wrap-around and converts back. It then applies the
 * code to LocalizationManager, logs the change and reschedules local notifications. Refresh shows
 * the optional text only when its translation differs from OPTIONAL_MISSING_TEXT, then switches
 * the object off and on so the layout is redone. ExecuteInEditMode lets Awake do this in the
 * editor too.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using Sirenix.OdinInspector;
using TMPro;

[ExecuteInEditMode]
public class UISettingsAndroidLanguagesNamesController : MonoBehaviour
{
    [SerializeField, Required] private Localize optionalText;
    [SerializeField, Required] private VerticalLayoutGroup layoutGroup;

    private const string OPTIONAL_MISSING_TEXT = "do_not_modify_me";

    public void OnNextButton()
    {
        OnLanguageChanged(GetChangedLanguageCode(LocalizationManager.CurrentLanguageCode, 1));
    }

    public void OnPreviousButton()
    {
        OnLanguageChanged(GetChangedLanguageCode(LocalizationManager.CurrentLanguageCode, -1));
    }

    private void OnLanguageChanged(string newLanguage)
    {
        Debug.Log("UISettingsAndroidLanguagesNamesController. OnLanguageChanged = " + newLanguage);

        LocalizationManager.CurrentLanguageCode = newLanguage;

        SelbeDor.Milestones.LanguageChanged.LogEvent();
        Singleton<LocalNotificationController>.Instance.Reschedule();
        OnLocalized();
    }

    private string GetChangedLanguageCode(string code, int change)
    {
        // Enum.Parse throws if the code has no matching enum name.
        LocalizationHelper.LanguageCode enumCode =  (LocalizationHelper.LanguageCode) System.Enum.Parse(typeof(LocalizationHelper.LanguageCode), code.Replace('-', '_'));

        LocalizationHelper.LanguageCode enumCodeToReturn;

        if (change > 0)
        {
            // Going forward past the last value wraps to en_GB, e.g. with 5 names, value 4 plus 1
            // equals 5 and gives en_GB.
            if ((int)enumCode + change == GetLanguagesCodesCount())
                enumCodeToReturn = LocalizationHelper.LanguageCode.en_GB;
            else
                enumCodeToReturn = enumCode + change;
        }

        else 
        {
            // Going back from en_GB wraps to the value count minus one, which is the last entry
            // when values run from zero.
            if (enumCode == LocalizationHelper.LanguageCode.en_GB)
                enumCodeToReturn = (LocalizationHelper.LanguageCode)(GetLanguagesCodesCount() - 1);
            else
                enumCodeToReturn = enumCode + change;
        }

        return enumCodeToReturn.ToString().Replace('_','-');
    }

    private int GetLanguagesCodesCount()
    {
        return System.Enum.GetNames(typeof(LocalizationHelper.LanguageCode)).Length;
    }

    private void Awake()
    {
        Refresh();
    }

    private void OnLocalized()
    {
        Refresh();
    }

    private void Refresh()
    {
        optionalText.gameObject.SetActive(LocalizationManager.GetTranslation(optionalText.Term) != OPTIONAL_MISSING_TEXT);

        gameObject.SetActive(false); gameObject.SetActive(true);
    }
}
