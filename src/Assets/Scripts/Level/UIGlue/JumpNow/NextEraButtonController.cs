/*
 * Drives the next-era button. Init registers callbacks with the button visuals and writes the
 * current world's unlock cost as the price text. Unlike the jump-now button, the active check
 * rereads the cost on every call.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class NextEraButtonController : MonoBehaviour
{
    [SerializeField][Required] UIOrange3DButtonVisuals uI3DButtonVisuals;
    [SerializeField][Required] TextMeshProUGUI priceText;

    public void Init()
    {
        uI3DButtonVisuals.Init(ShouldBeButtonActive, RefreshStuffWhenButtonStateChanged);
        IdleCore.Cash cost = (IdleCore.Cash)DBs.CommonWorldSettings.WorldSettings[CachedPlayerData.WorldID].NextWorldUnlockCost;
        priceText.text = $"{cost.ValueAsString().value} {cost.ValueAsString().suffix}";
        LayoutRebuilder.ForceRebuildLayoutImmediate(priceText.transform.parent.GetComponent<RectTransform>());
    }

    bool ShouldBeButtonActive()
    {
        // When the current world is the last one, the check returns false without reading settings
        // or cash.
        if (CachedPlayerData.WorldID != DBs.CommonSettings.LastWorldID)
        {
            IdleCore.Cash cost = (IdleCore.Cash)DBs.CommonWorldSettings.WorldSettings[CachedPlayerData.WorldID].NextWorldUnlockCost;
            IdleCore.Cash currentCash = Singleton<IdleCoreManager>.Instance.UIReader.GetCurrentCash();
            return currentCash.HasAmmount(cost);
        }
        return false;
    }

    /// <summary>
    /// The price uses the theme's cost colour when the button is active and the grey button text
    /// colour otherwise.
    /// </summary>
    public void RefreshStuffWhenButtonStateChanged(bool active, UITheme theme)
    {
        priceText.color = active ? theme.ScreenPanelUpgradeButtonCostTextColor : theme.GeneralGreyButtonTextColor;
    }
}
