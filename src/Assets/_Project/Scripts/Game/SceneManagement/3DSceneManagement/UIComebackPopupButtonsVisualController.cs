/*
 * Switches a comeback popup between offer mode, showing yes and no, and claim mode, showing only
 * claim, and initializes the 3D visuals of all three buttons. Init resets to offer mode; only the
 * yes button's visuals receive the video-availability check.
 */
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIComebackPopupButtonsVisualController : MonoBehaviour
{
    [SerializeField, Required] private GameObject yesButton;
    [SerializeField, Required] private GameObject noButton;
    [SerializeField, Required] private GameObject claimButton;
    [SerializeField, Required] private UIOrange3DButtonVisuals yesButton3DObject;
    [SerializeField, Required] private UIOrange3DButtonVisuals noButton3DObject;
    [SerializeField, Required] private UIOrange3DButtonVisuals claimButton3DObject;

    public void Init(ShouldBeButtonActive isVideoButtonActive)
    {
        SetButtonsActive(true);
        yesButton3DObject.Init(isVideoButtonActive);
        noButton3DObject.Init();
        claimButton3DObject.Init();
    }

    public void SetButtonsActive(bool isOfferAvailable)
    {
        yesButton.gameObject.SetActive(isOfferAvailable);
        noButton.gameObject.SetActive(isOfferAvailable);
        // Claim is always the opposite of the other two.
        claimButton.gameObject.SetActive(!isOfferAvailable);
    }
}
