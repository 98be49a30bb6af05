/*
 * Shows the result pop-up after a wheel spin. It gives a claim message with the won multiplier
 * when the reward was fully watched, or an error message otherwise. Each outcome rewrites the
 * texts, toggles the ignore button and replaces the result button's listeners so only one handler
 * stays bound. Both paths close by deactivating the object and clearing PopupManager's active
 * pop-up flag. Refresh recolours the result button from a UIVisualInfo.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
using IdleCore;

public class FortuneWheelPopUpItem : MonoBehaviour 
{
	[SerializeField] 
	private Image popUpImage;

	[SerializeField] 
	private Image popUpIcon;

	[SerializeField] 
	private ButtonWithPressedState resultButton;

	[SerializeField] 
	private Image resultButtonMainBG;

	[SerializeField] 
	private Image resultButtonPressedBG;

	[SerializeField] 
	private TextMeshProUGUI resultButtonText;

	[SerializeField] 
	private TextMeshProUGUI titleText;

	[SerializeField] 
	private TextMeshProUGUI messageText;

	[SerializeField]
	private Button ignoreButton;

	public Image PopUpImage 
	{ 
		get { 
			return popUpImage; 
		} 

		set 
		{ 
			popUpImage = value; 
		} 
	}

	public Sprite PopUpIcon
	{
		get{ return popUpIcon.sprite; }
		set
		{
			popUpIcon.sprite = value;
		}
	}

	public void Refresh(UIVisualInfo info)
	{
		RefreshVisual (info);
	}

	public void OnSpinningEnded(bool wasFullyWatched, int multiplier)
	{
		if(wasFullyWatched)
		{
			ShowSuccess (multiplier);
		}
		else
		{
			ShowError ();
		}
	}

	public void OnActivateButtonClicked()
	{
		DisableObject();
	}

	void RefreshVisual(UIVisualInfo info)
	{
		// Main background colours go through the material's _R and _B properties, while the
		// pressed background and text take direct colours.
		resultButtonMainBG.material.SetColor ("_R", info.UpgradeButtonNormalMainBG);
		resultButtonMainBG.material.SetColor ("_B", info.UpgradeButtonNormalSecondBG);
		resultButtonPressedBG.color = info.UpgradeButtonPressedBG;
		resultButtonText.color = info.TextsColor;
	}

	void ShowSuccess(int multiplier)
	{
		ignoreButton.interactable = false;
		titleText.text = "CONGRATULATIONS!";
		// Rich-text tags size the multiplier line and insert sprite 0 from the TextMeshPro sprite
		// asset.
		messageText.text = string.Format ("YOU HAVE WON\n <size=72>{0}x <size=62><sprite=0></size> MULTIPLIER!</size>", multiplier);
		resultButtonText.text = "CLAIM";
		// Clearing first keeps a listener bound by an earlier result from firing as well.
		resultButton.onClick.RemoveAllListeners ();
		resultButton.onClick.AddListener (() =>
		{
			OnActivateButtonClicked();
		});
	}

	void ShowError()
	{
		ignoreButton.interactable = true;
		titleText.text = "OOOPS!";
		messageText.text = "AN ERROR HAS OCCURED WHILE COLLECTING THE BONUS!";
		resultButtonText.text = "OK";
		resultButton.onClick.RemoveAllListeners ();
		resultButton.onClick.AddListener (() =>
		{
			DisableObject();
		});
	}

	void DisableObject()
	{
		gameObject.SetActive(false);
		// The flag is cleared with the deactivation, so other pop-ups are no longer treated as
		// blocked.
		PopupManager.Instance.IsAnyPopUpActive = false;
	}
}
