/*
 * Shows the cost of unlocking the next world and keeps the button's pressable look in step with
 * the player's cash. The cost is read from CommonWorldSettings at the current WorldID, both for
 * the label in Init and for the affordability check. Update repeats that check every frame and
 * passes the result to the click animation controller. RefreshTheme recolours the texts and runs
 * the check once.
 */
using IdleCore;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UINextEraButtonVisualController : UIRefreshableItem
{
    [SerializeField, Required] private TextMeshProUGUI costText;
    [SerializeField, Required] private TextMeshProUGUI costTextShadow;
    [SerializeField, Required] private TextMeshProUGUI nextWorldButtonText;
    [SerializeField, Required] private TextMeshProUGUI nextWorldButtonTextShadow;
    [SerializeField, Required] private Image buttonNormalBG;
    [SerializeField, Required] private Image buttonPressedBG;

    [SerializeField, Required] private Button3DClickAnimationController nextWorldButtonAnimationController;

    public void Init()
    {
        // The setting is cast to Cash, and ValueAsString supplies separate value and suffix parts,
        // giving text such as "REACH <value> <suffix>".
        var nextEraUnlockCost =
            (IdleCore.Cash) DBs.CommonWorldSettings.WorldSettings[CachedPlayerData.WorldID].NextWorldUnlockCost;
        costText.text = string.Format("REACH {0} {1}", nextEraUnlockCost.ValueAsString().value,
            nextEraUnlockCost.ValueAsString().suffix);
        costTextShadow.text = costText.text;
        nextWorldButtonAnimationController.Init();
    }

    public override void InitialSetup()
    {
        buttonNormalBG.material =
            MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.NextWorldButton);
        buttonPressedBG.material =
            MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.NextWorldDisabled);
    }

    public override void RefreshTheme(UITheme theme)
    {
        costText.color = theme.NextWorldButtonCostTextColor;
        costTextShadow.color = theme.NextWorldButtonCostTextShadowColor;
        nextWorldButtonText.color = theme.NextWorldButtonTextColor;
        nextWorldButtonTextShadow.color = theme.NextWorldButtonTextShadowColor;

        // Affordability is checked here too, not only in Update.
        RefreshButton(CanAfford());
    }

    /// <summary>
    /// Empty; the state it receives has no effect here.
    /// </summary>
    private void RefreshButton(bool isIinteractable)
    {
    }

    private void Update()
    {
        // Runs every frame, so the button follows cash changes without any event.
        var isInteractable = CanAfford();
        nextWorldButtonAnimationController.RefreshButtonState(isInteractable);
        RefreshButton(isInteractable);
    }

    private bool CanAfford()
    {
        // A new Cash is built from the setting on each call, so once per frame.
        var nextEraUnlockCost = new IdleCore.Cash(DBs.CommonWorldSettings
            .WorldSettings[CachedPlayerData.WorldID].NextWorldUnlockCost);
        return Singleton<IdleCoreManager>.Instance.UIReader.GetCurrentCash().HasAmmount(nextEraUnlockCost);
    }
}
