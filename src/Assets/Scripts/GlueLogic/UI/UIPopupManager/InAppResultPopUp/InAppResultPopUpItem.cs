/*
 * Sets the colors of an in-app purchase result popup's success and failure buttons from a
 * UIVisualInfo theme. Refresh is the public entry and hands the info to RefreshVisual, which
 * writes shader colors, pressed-state tints and label colors.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class InAppResultPopUpItem : MonoBehaviour
{
    [SerializeField] Image popUpImage;
    public Image PopUpImage { get => popUpImage; set => popUpImage = value; }

    [SerializeField] Image popUpIcon;
    /// <summary>
    /// Exposes only the sprite of the icon Image, so callers can swap the icon without reaching the
    /// Image component itself.
    /// </summary>
    public Sprite PopUpIcon
    {
        get => popUpIcon.sprite;
        set => popUpIcon.sprite = value;
    }

    [SerializeField] Image successResultButtonMainBG;
    [SerializeField] Image successResultButtonPressedBG;
    [SerializeField] Image failureResultButtonMainBG;
    [SerializeField] Image failureResultButtonPressedBG;
    [SerializeField] TextMeshProUGUI successResultButtonText;
    [SerializeField] TextMeshProUGUI failureResultButtonText;
    [SerializeField] Button ignoreButton;

    public void Refresh(UIVisualInfo info)
    {
        RefreshVisual(info);
    }

    private void RefreshVisual(UIVisualInfo info)
    {
        // The main background material takes two colors through the shader properties "_R" and
        // "_B".
        successResultButtonMainBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        successResultButtonMainBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        successResultButtonPressedBG.color = info.UpgradeButtonPressedBG;

        // The failure button gets exactly the same colors as the success button, so both share one
        // look.
        failureResultButtonMainBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        failureResultButtonMainBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        failureResultButtonPressedBG.color = info.UpgradeButtonPressedBG;

        successResultButtonText.color = info.TextsColor;
        failureResultButtonText.color = info.TextsColor;
    }
}
