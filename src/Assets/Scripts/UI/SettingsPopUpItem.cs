/*
 * Fills the settings popup. Init colors the exit button, passes the same UIVisualInfo to the rate,
 * music and sounds controllers, and writes the per-second income line once. While the popup is
 * active, Update rewrites the session income text every frame, so that figure stays current while
 * the per-second rate is only a snapshot taken at Init. Closing deactivates the object and clears
 * PopupManager's active flag.
 */
using IdleCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SettingsPopUpItem : MonoBehaviour
{
    [SerializeField]
    private Image popUpImage;
    [SerializeField]
    private TextMeshProUGUI coinsIncomeText;
    [SerializeField]
    private TextMeshProUGUI coinsGenerated;
    [SerializeField]
    private Image coinsImage;
    [SerializeField]
    private Image exitButtonNormalBG;
    [SerializeField]
    private Image exitButtonPressedBG;
    [SerializeField]
    private SettingsRateButtonController rateButtonController;
    [SerializeField]
    private SettingsMusicButtonController musicButtonController;
    [SerializeField]
    private SettingsSoundsButtonController soundsButtonController;

    public Image PopUpImage { get => popUpImage;  
        set => popUpImage = value; }

    public void OnIgnoreButtonClick()
    {
        DisableObject();
    }

    public void Init(UIVisualInfo info)
    {
        RefreshVisual(info);
    }

    private void Awake()
    {
    }

    private void OnDestroy()
    {
    }

    private void RefreshStats()
    {
        // The result's value and suffix parts are printed before the coin template, followed by
        // /s.
        var coinCountText = Singleton<IdleCoreManager>.Instance.UIReader.GetTotalIncomes(true).ValueAsString();
        coinsIncomeText.text = string.Format("YOU ARE GENERATING: {0} {1} {2}/s", coinCountText.value, coinCountText.suffix, DBs.CommonSettings.StatsCoinTemplate);
        // The coin icon is chosen per world, by the cached world id.
        coinsImage.sprite = DBs.UIVisuals.UIVisualInfos[CachedPlayerData.WorldID].SettingsCashImage;

    }

    private void RefreshVisual(UIVisualInfo info)
    {
        RefreshStats();
        rateButtonController.RefreshVisual(info);
        musicButtonController.Init(info);
        soundsButtonController.Init(info);
        exitButtonNormalBG.material.SetColor("_R", info.SettingsExitButtonNormalMainBG);
        exitButtonNormalBG.material.SetColor("_B", info.SettingsExitButtonNormalSecondBG);
        exitButtonPressedBG.color = info.SettingsExitButtonPressedBG;
    }

    private void Update()
    {
        // Runs every frame while the object is active, so the session total shown keeps changing
        // as income arrives.
        var valueWithSuffix = Singleton<IdleCoreManager>.Instance.UIReader.GetCurrentSessionIncome().ValueAsString();
        coinsGenerated.text = string.Format("YOU HAVE GENERATED: {0} {1} {2}", valueWithSuffix.value, valueWithSuffix.suffix, DBs.CommonSettings.StatsCoinTemplate);
    }

    private void DisableObject()
    {
        gameObject.SetActive(false);
        PopupManager.Instance.IsAnyPopUpActive = false;
    }
}
