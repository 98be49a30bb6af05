/*
 * Styles the top panel and adapts it to devices with an iPhone notch. InitialSetup gives both
 * backgrounds the shared panel material and shows the notch background only when a notch is
 * detected. On such devices it also lowers the panel and each listed RectTransform by a fixed
 * offset. RefreshTheme swaps in the pattern sprites from the current theme.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UITopPanelVisualManager : UIRefreshableItem
{
    [SerializeField, Required]
    Image bg;
    [SerializeField, Required]
    Image bgPattern;
    [SerializeField, Required]
    Image bgIPhoneX;
    [SerializeField, Required]
    Image bgPatternIPhoneX;
    [SerializeField, Required]
    List<RectTransform> iphoneXobjectsToMove;

    /// <summary>
    /// Downward shift, in anchored-position units, applied only when a notch is present.
    /// </summary>
    private const float OFFSET_TO_MOVE = 40;
    public override void InitialSetup()
    {
        bg.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.Panel);
        bgIPhoneX.material = MaterialsFactory.Instance.GetGlobalMaterial(GlobalMaterialType.Panel);

        bool hasIphoneNotch = PlatformRecognition.HasIphoneNotch;

        bgIPhoneX.gameObject.SetActive(hasIphoneNotch);

        if (hasIphoneNotch)
        {
            RectTransform topPanel = GetComponent<RectTransform>();
            // Each call subtracts the offset again: a y of -20 becomes -60, and a second
            // InitialSetup call would move it on to -100.
            topPanel.anchoredPosition = new Vector2(topPanel.anchoredPosition.x, topPanel.anchoredPosition.y - OFFSET_TO_MOVE);

            foreach (RectTransform rectTransform in iphoneXobjectsToMove)
                rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, rectTransform.anchoredPosition.y - OFFSET_TO_MOVE);
        }
    }
    public override void RefreshTheme(UITheme theme)
    {
        bgPattern.sprite = theme.StandardBannerPattern;
        bgPatternIPhoneX.sprite = theme.TopPanelBgIPhoneXPattern;
    }
}
