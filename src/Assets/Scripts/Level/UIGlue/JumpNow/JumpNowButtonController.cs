/*
 * Drives the jump-now button. Init registers the active check and the state-change callback with
 * the button visuals, reads the current world's ad-based unlock cost and writes it as the price.
 * The button counts as active when the player's cash covers that cost or when free mode is on.
 * Free mode also swaps the icon sprite. Init must run before the active check is used, because
 * cost is unset until then.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class JumpNowButtonController : MonoBehaviour
{
    [SerializeField][Required] UIOrange3DButtonVisuals uI3DButtonVisuals;
    [SerializeField][Required] TextMeshProUGUI priceText;
    [SerializeField][Required] TextMeshProUGUI icon;

    IdleCore.Cash cost;
    bool isForFree = false;

    public void Init()
    {
        uI3DButtonVisuals.Init(ShouldBeButtonActive, RefreshStuffWhenButtonStateChanged);
        // The cost is read only here, so a later change of CachedPlayerData.WorldID is not
        // reflected until Init runs again.
        cost = (IdleCore.Cash)DBs.CommonWorldSettings.WorldSettings[CachedPlayerData.WorldID].NextWorldUnlockCostWithAd;
        RefreshCost();
    }

    bool ShouldBeButtonActive()
    {
        var cash = Singleton<IdleCoreManager>.Instance.UIReader.GetCurrentCash();
        return cash.HasAmmount(cost) || isForFree;
    }

    public void RefreshStuffWhenButtonStateChanged(bool active, UITheme theme)
    {
        priceText.color = active ? theme.ScreenPanelUpgradeButtonCostTextColor : theme.GeneralGreyButtonTextColor;
    }

    public void TurnOnFreeMode()
    {
        icon.text = "<sprite index=1>";
        isForFree = true;
    }

    public void TurnOffFreeMode()
    {
        icon.text = "<sprite index=0>";
        isForFree = false;
    }

    void RefreshCost()
    {
        priceText.text = $"{cost.ValueAsString().value} {cost.ValueAsString().suffix}";
        // Rebuilds the parent layout immediately, so its size fits the new price text within the
        // same frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(priceText.transform.parent.GetComponent<RectTransform>());
    }
}
