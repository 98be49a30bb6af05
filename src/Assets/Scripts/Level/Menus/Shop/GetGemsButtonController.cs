/*
 * Styles the shop's get-gems button from UI visual info, and on click scrolls the shop list to its
 * bottom end.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GetGemsButtonController : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI getGemsButtonText;
    [SerializeField] Image getGemsButtonNormalBG;
    [SerializeField] Image getGemsButtonPressedBG;
    [SerializeField] ScrollRect shopScrollRect;

    public void RefreshVisual(UIVisualInfo info, Material material)
    {
        // Assigns a fresh copy of the given material, so the colour changes below affect only this
        // button and leave the source material untouched.
        getGemsButtonNormalBG.material = new Material(material);

        getGemsButtonNormalBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        getGemsButtonNormalBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);

        getGemsButtonPressedBG.color = info.UpgradeButtonPressedBG;
        getGemsButtonText.color = info.TextsColor;
    }

    public void OnGetGemsButtonClick()
    {
        // In a ScrollRect, a vertical normalized position of 0 is the bottom and 1 is the top.
        shopScrollRect.verticalNormalizedPosition = 0;
    }
}
