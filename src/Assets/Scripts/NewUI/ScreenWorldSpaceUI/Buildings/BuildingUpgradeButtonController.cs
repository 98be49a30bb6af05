/*
 * Drives a building's buy or upgrade button. Init stores the building ID and gives the 3D button
 * visuals a predicate that compares current cash with the upgrade cost at the current multi-buy
 * multiplier. SetBuildingBought swaps the localized label between the buy and upgrade terms.
 * RefreshCostVisual writes that same cost as value and suffix, then rebuilds the parent layout so
 * the resized text fits.
 */
using UnityEngine;
using I2.Loc;
using IdleCore;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Sirenix.OdinInspector;

public class BuildingUpgradeButtonController : MonoBehaviour
{
    [SerializeField, Required] private TextMeshProUGUI upgradeCostText;
    [SerializeField, Required] private UIOrange3DButtonVisuals uI3DButtonVisuals;
    [SerializeField, Required] private Localize localizeButtonText;
    
    private int buildingID;
    private Material activeButtonMaterial;
    private Material inactiveButtonMaterial;
    
    public void Init(int buildingID)
    {
        this.buildingID = buildingID;
        // The method is passed as a delegate, so affordability is evaluated on each call from the
        // visuals, not once here.
        uI3DButtonVisuals.Init(this.ShouldBeButtonActive, null, false);
    }

    public void SetBuildingBought(bool wasBought)
    {
        if (wasBought)
        {
            localizeButtonText.SetTerm(TermManager.UpgradeTerm);
        }
        else
        {
            localizeButtonText.SetTerm(TermManager.BuyTerm);
        }
    }

    private bool ShouldBeButtonActive()
    {
        Cash upgradeCash = Singleton<IdleCoreManager>.Instance.UIReader.GetBuildingUpgradeCost(buildingID, StoredDataHelper.Buildings.GetCurrentMultiBuyMultiplier());
        Cash currentCash = Singleton<IdleCoreManager>.Instance.UIReader.GetCurrentCash();
        return currentCash.HasAmmount(upgradeCash);
    }

    public void RefreshCostVisual()
    {
        Cash upgradeCash = Singleton<IdleCoreManager>.Instance.UIReader.GetBuildingUpgradeCost(buildingID, StoredDataHelper.Buildings.GetCurrentMultiBuyMultiplier());
        // Formats as value, a space, then suffix; for instance, a value of "1.5" with suffix "K"
        // shows "1.5 K".
        upgradeCostText.text = string.Format("{0} {1}", upgradeCash.ValueAsString().value, upgradeCash.ValueAsString().suffix);
        // Rebuilds the parent RectTransform now so its size matches the new text width this frame;
        // the text must have a parent with a RectTransform.
        LayoutRebuilder.ForceRebuildLayoutImmediate(upgradeCostText.transform.parent.GetComponent<RectTransform>());
    }
}
