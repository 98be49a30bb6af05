/*
 * Yes and No buttons of the reset popup. Both are shown or hidden together through
 * SetButtonsActive, and Init always shows them. Both labels and both shadows share the theme's
 * upgrade-button text and shadow colors.
 */
using DG.Tweening;
using I2.Loc;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIResetPopupButtonsVisualController : UIRefreshableItem
{
	#region Inspector serializable fields
	[SerializeField, Required] private GameObject yesButton;
	[SerializeField, Required] private GameObject noButton;
	[SerializeField, Required] private TextMeshProUGUI yesButtonText;
	[SerializeField, Required] private TextMeshProUGUI yesButtonTextShadow;
	[SerializeField, Required] private TextMeshProUGUI noButtonText;
	[SerializeField, Required] private TextMeshProUGUI noButtonTextShadow;
	#endregion
	#region Public functions
	public void Init()
    {
        SetButtonsActive(true);
    }
    #endregion
    #region UIRefreshableItem fucntions
    public override void InitialSetup()
    {
    }

    public override void RefreshTheme(UITheme theme)
	{
		yesButtonText.color = theme.ScreenPanelUpgradeButtonTextColor;
		yesButtonTextShadow.color = theme.ScreenPanelUpgradeButtonTextShadowColor;

		noButtonText.color = theme.ScreenPanelUpgradeButtonTextColor;
		noButtonTextShadow.color = theme.ScreenPanelUpgradeButtonTextShadowColor;
	}
	#endregion

	#region Public functions
	/// <summary>
	/// A single flag drives both buttons, so one can never be visible without the other.
	/// </summary>
	public void SetButtonsActive(bool isOfferAvailable)
    {
        // yesButton is already a GameObject, so .gameObject returns the same object.
        yesButton.gameObject.SetActive(isOfferAvailable);
        noButton.gameObject.SetActive(isOfferAvailable);
    }
    #endregion
}
