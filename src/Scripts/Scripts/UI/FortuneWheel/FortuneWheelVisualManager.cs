/*
 * Colours the fortune wheel screen and, while the wheel bonus is inactive, replays a reminder
 * animation. When more than the configured delay in seconds has passed since the last animation
 * ended, the animation is started; the end time arrives through the end event subscribed in Awake
 * and removed in OnDestroy.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using IdleCore;

public class FortuneWheelVisualManager : MonoBehaviour 
{
	[SerializeField] 
	private Image arrow;

	[SerializeField] 
	private Image spinButtonNormalBG;

	[SerializeField] 
	private Image spinButtonPressedBG;

	[SerializeField] 
	private TextMeshProUGUI spinButtonText;

	[SerializeField] 
	private RotationAnimation actionAnimation;

	[SerializeField]
	Image fortuneWheelScreenPanelBG;

	bool actionAvailable;
	/// <summary>
	/// Starts at DateTime.MinValue, so the first reminder can play as soon as the bonus is
	/// inactive; it moves only when an animation ends.
	/// </summary>
	System.DateTime lastActionAnimationTime;


	public void Refresh(UIVisualInfo info)
	{
		// The arrow colour comes from the current world's visual info, not the argument.
		arrow.color = DBs.UIVisuals.UIVisualInfos[CachedPlayerData.WorldID].FortuneWheelArrow;
		fortuneWheelScreenPanelBG.color = info.ScreenPanelBG;
		spinButtonNormalBG.material.SetColor ("_R", info.UpgradeButtonNormalMainBG);
		spinButtonNormalBG.material.SetColor ("_B", info.UpgradeButtonNormalSecondBG);
		spinButtonPressedBG.color = info.UpgradeButtonPressedBG;
		spinButtonText.color = info.TextsColor;
	}

	void Awake()
	{
		actionAnimation.OnAnimationEnd += OnActioAnimationEnd;
	}

	void OnDestroy()
	{
		actionAnimation.OnAnimationEnd -= OnActioAnimationEnd;
	}

	void Update()
	{
		CheckActionAvailability ();

		if (actionAvailable)
		{
			TryDisplayActionReminder ();
		}
	}

	void TryDisplayActionReminder()
	{
		if ((System.DateTime.UtcNow - lastActionAnimationTime).TotalSeconds > DBs.CommonSettings.DelayBetweenActionAnimations) 
		{
			actionAnimation.StartAnimation();
		}
	}

	void OnActioAnimationEnd()
	{
		lastActionAnimationTime = System.DateTime.UtcNow;
	}

	void CheckActionAvailability()
	{
		if( Singleton<IdleCoreManager>.Instance.UIReader.IsFortuneWheelBonusAvtive())
		{
			actionAvailable = false;
		}
		else
		{
			actionAvailable = true;
		}
	}
}
