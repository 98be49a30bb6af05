/*
 * Restyles the withdraw-consent button from a UIVisualInfo palette. It works on a copy of the
 * given material so the shared one is left unchanged, writes two colors into the copy's _R and _B,
 * and tints the second background and the label.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SettingsWithdrawConsentButtonController : MonoBehaviour
{
    [SerializeField] private Button button;
    [SerializeField] private Image buttonMainBG;
    [SerializeField] private Image buttonSecondBG;
    [SerializeField] private TextMeshProUGUI withdrawConsentButtonText;

    public void RefreshVisual(UIVisualInfo info, Material material)
    {
        buttonMainBG.material = new Material(material);
        buttonMainBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        buttonMainBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        buttonSecondBG.color = info.UpgradeButtonPressedBG;
        withdrawConsentButtonText.color = info.TextsColor;
    }
}
