/*
 * Debug controls that toggle the speed-up and fortune wheel bonuses and colour each button green
 * while its bonus is active and red otherwise. Each toggle refreshes the colours and then raises
 * the total incomes changed event so income displays update.
 */
using UnityEngine;
using UnityEngine.UI;
using IdleCore;

public class DebugBonusButtonsController : MonoBehaviour
{
	[SerializeField]
	public Image speedUpButtonBG;

	[SerializeField]
	public Image spinnerBonusBG;

	public void OnSpeedUpBonusClick()
	{
		if (DebugMethods.IsSpeedUpBonusActive ()) 
		{
			DebugMethods.SetSpeedUpBonusActive (false);
			DebugMethods.SetSpeedUpBonustimeLeft (0);
		} 
		else 
		{
			DebugMethods.SetSpeedUpBonusActive (true);
			DebugMethods.SetSpeedUpBonustimeLeft (DBs.CommonSettings.SpeedUpBonusTime);
		}

		Refresh ();
		CoreEventsUnityImpl.OnTotalIncomesChangedAction.Invoke ();
	}

	public void OnSpinnerBonusClick()
	{
		if (DebugMethods.IsFortuneWheelBonusActive ()) 
		{
			DebugMethods.SetFortuneWheelBonusActive (false);
			DebugMethods.SetFortuneWheelBonusTimeLeft (0);
		} 
		else 
		{
			// Turning the wheel bonus on sets multiplier 4 and converts the configured hours to
			// seconds, e.g. 2 hours give 7200.
			Singleton<IdleCoreManager>.Instance.UIWriter.SetFortuneWheelMultiplier(4);
			DebugMethods.SetFortuneWheelBonusActive (true);
			DebugMethods.SetFortuneWheelBonusTimeLeft (DBs.CommonSettings.FortuneWheelBonusTimeHours * 3600);
		}

		Refresh ();
		CoreEventsUnityImpl.OnTotalIncomesChangedAction.Invoke ();
	}

	void Start()
	{
		Refresh ();
	}

	/// <summary>
	/// Polled each frame so colours follow bonuses that expire or change elsewhere.
	/// </summary>
	void Update()
	{
		Refresh ();
	}

	void Refresh()
	{
		if (DebugMethods.IsSpeedUpBonusActive ()) 
		{
			speedUpButtonBG.color = Color.green;
		} 
		else 
		{
			speedUpButtonBG.color = Color.red;
		}

		if (DebugMethods.IsFortuneWheelBonusActive ()) 
		{
			spinnerBonusBG.color = Color.green;
		} 
		else 
		{
			spinnerBonusBG.color = Color.red;
		}
	}
}
