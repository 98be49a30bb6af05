/*
 * While enabled, registers with the BackButtonController and unregisters on disable, so only
 * enabled instances are offered back presses. IsActiveAndEnabled reports availability: an assigned
 * button's own state, or this component's state for ExitGame and DoNothing. Invoke runs the
 * configured action: clicking the button when it is interactable, calling the quit hooks before
 * Application.Quit, or only logging.
 */
using System;
using CA;
using Sirenix.OdinInspector;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Analytics = Firebase.Analytics.FirebaseAnalytics;
using Boxing;
using JalvoVio;

/// <summary>
/// Expose Button component execution when Android back button is pressed.
/// </summary>
public class BackButtonSupport : MonoBehaviour
{
	private enum Action
	{
		ButtonAction, ExitGame, DoNothing
	}
	
	[SerializeField] private Action action;
	/// <summary>
	/// ShowIf only affects the inspector; the field is read whatever action is chosen.
	/// </summary>
	[SerializeField, ShowIf("shouldShowButtonInInspector")] private Button button;

	private bool shouldShowButtonInInspector => action == Action.ButtonAction;

	public bool IsActiveAndEnabled
	{
		get { return 
			(button != null && button.isActiveAndEnabled) 
			|| (action == Action.ExitGame && isActiveAndEnabled) 
			|| (action == Action.DoNothing && isActiveAndEnabled) ;
		}
	}

	private void OnEnable()
	{
		Singleton<BackButtonController>.Instance.Register(this);
	}

	private void OnDisable()
	{
		Singleton<BackButtonController>.Instance.UnRegister(this);
	}

	public void Invoke()
	{
		switch (action)
		{
			case Action.ButtonAction:
				// A button that is inactive, disabled or not interactable makes the press do
				// nothing apart from leaving the switch.
				if (button != null && button.isActiveAndEnabled && button.IsInteractable())
				{
					Debug.Log("BBS_BUTTON", gameObject);
					button.onClick.Invoke();
				}
				break;
			case Action.ExitGame:
				Debug.Log("BBS_EXIT_GAME", gameObject);
				// Each quit hook is null-checked so the game still quits when that singleton is
				// absent.
				if (Singleton<LocalNotificationAdapter>.Instance != null)
				{
					Singleton<LocalNotificationAdapter>.Instance.BeforeQuit();
				}
				if (CA.CA.Instance != null)
				{
					CA.CA.Instance.BeforeQuit();
				}
				Application.Quit();
				break;
			case Action.DoNothing:
				Debug.Log("BBS_do_nothing", gameObject);
				break;
		}
	}
}
