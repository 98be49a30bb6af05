/*
 * Displays the current cash amount in the top panel, rebuilding it every frame in Update from the
 * idle core's UI reader. The value and its suffix sit on separate lines, with the suffix drawn 10
 * points smaller.
 */
using IdleCore;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UITopPanelCoinsPanelVisualManager : UIRefreshableItem
{
    [SerializeField, Required]
    Image bg;
    [SerializeField, Required]
    TextMeshProUGUI coinsAmountText;

    public override void InitialSetup()
    {
        bg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.TextBackground);
    }
    public override void RefreshTheme(UITheme theme)
    {
        coinsAmountText.color = theme.TopPanelCoinsTextColor;
    }

    void Update()
    {
        RefreshCoinsAmountText();
    }

    void RefreshCoinsAmountText()
    {
        ValueAsString coinsAmount = Singleton<IdleCoreManager>.Instance.UIReader.GetCurrentCash().ValueAsString();
        // With fontSize 50, the text is the value, a line break, then the suffix inside a size=40
        // rich-text tag.
        coinsAmountText.text = string.Format("{0}\n<size={1}>{2}</size>", coinsAmount.value, coinsAmountText.fontSize - 10, coinsAmount.suffix);
    }
}
