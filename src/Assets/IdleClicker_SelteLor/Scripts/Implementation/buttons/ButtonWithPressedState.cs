/*
 * Button that exposes whether a pointer is held down on it, set after the base Button handles
 * pointer down and cleared after pointer up.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonWithPressedState : Button
{
	bool pressed;
	public bool Pressed
	{
		get{ return pressed; }
	}

	public override void OnPointerDown (PointerEventData eventData)
	{
		base.OnPointerDown(eventData);
		pressed = true;
	}

	public override void OnPointerUp (PointerEventData eventData)
	{
		base.OnPointerUp(eventData);
		pressed = false;
	}
}
