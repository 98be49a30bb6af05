/*
 * Welcome popup. Refresh tints the begin button's backgrounds from the visual info. Clicking begin
 * hides the popup, clears the global popup-active flag, and sets the device's first-run and
 * welcome-popup flags to false.
 */
using UnityEngine;
using UnityEngine.UI;

public class WelcomePopUpItem : MonoBehaviour
{
    [SerializeField]
    private Image beginButtonMainBG;

    [SerializeField]
    private Image beginButtonPressedBG;

    public void Refresh(UIVisualInfo info)
    {
        RefreshVisual(info);
    }

    public void OnBeginButtonClick()
    {
        gameObject.SetActive(false);
        PopupManager.Instance.IsAnyPopUpActive = false;
        DeviceData.IsFirstGameRun = false;
        DeviceData.WelcomePopup = false;
    }

    private void RefreshVisual(UIVisualInfo info)
    {
        beginButtonMainBG.material.SetColor("_R", info.UpgradeButtonNormalMainBG);
        beginButtonMainBG.material.SetColor("_B", info.UpgradeButtonNormalSecondBG);
        beginButtonPressedBG.color = info.UpgradeButtonPressedBG;
    }
}
