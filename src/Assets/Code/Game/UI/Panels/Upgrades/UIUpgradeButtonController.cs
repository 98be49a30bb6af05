/*
 * Drives the cost label and buy button for one upgrade. Init stores the upgrade and writes its
 * cost. It then hands the button visuals two callbacks: an affordability check comparing current
 * cash with NextLevelCost, and a handler that recolors the cost text when the active state flips.
 * Free mode overwrites the upgrade's NextLevelCost in place with 10000 and restores the saved
 * value when turned off.
 */
using IdleCore;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIUpgradeButtonController : MonoBehaviour
{
    [SerializeField]
    [Required]
    private TextMeshProUGUI upgradeCostText;
    [SerializeField]
    [Required]
    private UIOrange3DButtonVisuals uI3DButtonVisuals;

    private Upgrade info;
    private Material activeButtonMaterial;
    private Material inactiveButtonMaterial;
    private bool isFreeMode;
    private Cash lastValue;

    public void Init(Upgrade info)
    {
        this.info = info;
        RefreshCost();
        uI3DButtonVisuals.Init(ShouldBeButtonActive, RefreshStuffWhenButtonStateChanged, false);
    }

    public void OnBuyButtonClicked()
    {
        Singleton<IdleCoreManager>.Instance.UIWriter.TryBuyUpgrade(info);
    }

    public void TurnOnFreeMode()
    {
        isFreeMode = true;
        // The real cost is kept only in lastValue. On and off calls must therefore alternate,
        // because a second on call would save the already replaced 10000.
        lastValue = info.NextLevelCost;
        info.NextLevelCost = (Cash)10000;
        RefreshCost();
    }

    public void TurnOffFreeMode()
    {
        isFreeMode = false;
        info.NextLevelCost = lastValue;
        RefreshCost();
    }

    private void RefreshCost()
    {
        upgradeCostText.text = $"{info.NextLevelCost.ValueAsString().value} {info.NextLevelCost.ValueAsString().suffix}";
        // Rebuilds the parent layout at once so it resizes to the new text width in the same
        // frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(upgradeCostText.transform.parent.GetComponent<RectTransform>());
    }

    private bool ShouldBeButtonActive()
    {
        Cash upgradeCost = info.NextLevelCost;
        Cash playerCash = Singleton<IdleCoreManager>.Instance.UIReader.GetCurrentCash();
        return playerCash.HasAmmount(upgradeCost);
    }

    public void RefreshStuffWhenButtonStateChanged(bool active, UITheme theme)
    {
        upgradeCostText.color = active ? theme.ScreenPanelUpgradeButtonCostTextColor : theme.GeneralGreyButtonTextColor;
    }
}
