/*
 * Gives a button a two-state pressed look by switching between normal and pressed child objects
 * and, optionally, moving a child down by an offset. Update polls the pressed state each frame and
 * treats a non-interactable button as pressed; alreadyPressed makes the visuals and callback fire
 * only on changes. Lock forces the pressed look and holds it until Unlock, ignoring polling
 * meanwhile. The rest position is captured once, in Awake or, with ignoreAwake set, in the first
 * Init or Lock.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class Button3DClickAnimationController : MonoBehaviour
{
	[Required][SerializeField]
	ButtonWithPressedState button;

	public ButtonWithPressedState Button
	{
		get{ return button; }
	}

	[Required][SerializeField]
	GameObject normalState;

	[Required][SerializeField]
	GameObject pressedState;

	[SerializeField]
	GameObject btnObj;

	[SerializeField]
	bool ignoreAwake;

	[SerializeField]
	private float btnObjOffset = 10f;

	float btnObjPressedPosY;
	float btnObjReleasedPosY;

	bool alreadyPressed;

	System.Action<bool> onClickStateChanged;

	bool isLocked;

	bool initialized;

	public bool Interactable
	{
		get{ return button.interactable; }
	}

	public void Init(System.Action<bool> onClickStateChanged)
	{
		this.onClickStateChanged = onClickStateChanged;

		// The callback hears the released state at once, before any press.
		onClickStateChanged.Invoke(false);

		Init();
	}

	public void Init()
	{
		SetButtonObjectPosition();
	}



	public void Lock()
	{
		SetButtonObjectPosition();
		Press();
		isLocked = true;
	}

	public void Unlock()
	{
		Release();
		isLocked = false;
	}

	public void RefreshButtonState(bool interactable)
	{
		button.interactable = interactable;
	}



	/// <summary>
	/// Re-enabling restores the released look if a press was recorded.
	/// </summary>
	void OnEnable()
	{
		ButtonReleaseAction();
	}


	void ButtonPressAction()
	{
		if (!alreadyPressed && button.interactable && !isLocked) 
		{
			alreadyPressed = true;
			Press();
		}
	}

	void Press()
	{
		normalState.gameObject.SetActive(false);
		pressedState.gameObject.SetActive(true);

		if (btnObj != null) 
		{
			btnObj.transform.localPosition = btnObj.transform.localPosition.ChangeY(btnObjPressedPosY);
		}

		if (onClickStateChanged != null)
		{
			onClickStateChanged.Invoke(true);
		}
	}

	void ButtonReleaseAction()
	{
		if (alreadyPressed && !isLocked)
		{
			alreadyPressed = false;
			Release();
		}
	}

	void Release()
	{
		normalState.gameObject.SetActive(true);
		pressedState.gameObject.SetActive(false);

		if (btnObj != null) 
		{
			btnObj.transform.localPosition = btnObj.transform.localPosition.ChangeY(btnObjReleasedPosY);	
		}

		if (onClickStateChanged != null)
		{
			onClickStateChanged.Invoke(false);
		}
	}





	void Awake()
	{
		if (!ignoreAwake)
		{
			SetButtonObjectPosition();
		}
	}

	void Update()
	{
		if (button.Pressed || !Interactable) 
		{
			ButtonPressAction ();
		} 
		else 
		{
			ButtonReleaseAction ();	
		}
	}

	void SetButtonObjectPosition()
	{
		// Runs once: with a rest Y of 0 and the default offset 10, the pressed Y becomes -10.
		// Without btnObj nothing is captured and Press and Release skip the movement.
		if(btnObj != null && !initialized)
		{
			btnObjReleasedPosY = btnObj.transform.localPosition.y;
			btnObjPressedPosY = btnObj.transform.localPosition.y - btnObjOffset;
			initialized = true;
		}
	}
}
