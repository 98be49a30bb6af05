/*
 * Drives the reset-world button's look from the current world's UIVisualInfo and forwards its
 * enabled state to the 3D click animation controller.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ResetWorldButtonController : MonoBehaviour
{
    [SerializeField]
    private Image buttonNormalBG;
    [SerializeField]
    private Image buttonPressedBG;
    [SerializeField]
    private TextMeshProUGUI resetWorldText;
    [SerializeField]
    private Button3DClickAnimationController resetButtonAC;

    /// <summary>
    /// Reads the animation controller's state instead of keeping a separate copy, so it follows
    /// whatever Refresh last passed on.
    /// </summary>
    public bool Interactable { get => resetButtonAC.Interactable; }

    public void RefreshVisual(UIVisualInfo info)
    {
        buttonNormalBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        buttonNormalBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        buttonPressedBG.color = info.UpgradeButtonPressedBG;
        resetWorldText.color = info.TextsColor;
    }

    public void Refresh(bool shouldBeInteractable)
    {
        UIVisualInfo info = DBs.UIVisuals.UIVisualInfos[CachedPlayerData.WorldID];

        // Enabled buttons get the normal pressed color and disabled ones the disabled color,
        // looked up for the current world on each call.
        if (shouldBeInteractable)
        {
            buttonPressedBG.color = info.UpgradeButtonPressedBG;
        }
        else
        {
            buttonPressedBG.color = info.UpgradeButtonDisabledBG;
        }

        resetButtonAC.RefreshButtonState(shouldBeInteractable);
    }
}
