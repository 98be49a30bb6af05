/*
 * Button that lets the pointer drag a target object within limits and raises a click only when the
 * pointer did not move. Pointer down records the mouse position and starts the drag; while it
 * lasts, Update adds each frame's mouse delta to the target's world position on every unblocked
 * axis and clamps the result in local space. Pointer up raises OnMouseDragEnded every time and
 * decides whether the next click reaches the base Button and OnMouseClick. The base press and
 * release handlers are not called.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DraggableButton : Button
{
	[SerializeField][Required]
	GameObject objectToDrag;

    [SerializeField]
    Vector3 offsetLimit; // значение отступа от основного положения + / -

	[SerializeField]
	bool blockAxisX;

	[SerializeField]
	bool blockAxisY;

	[SerializeField]
	bool blockAxisZ;

	Vector3 dragStartPos;
	Vector3 dragEndPos;
	Vector3 dragPos;

	Vector3 objectStartPos;

	bool wasClicked;
	bool wasDragStarted;

	public System.Action OnMouseDragEnded = delegate() {};
	public System.Action OnMouseClick = delegate() {};



	public override void OnPointerDown (PointerEventData eventData)
	{
		dragStartPos = Input.mousePosition;
		dragPos = dragStartPos;
		wasDragStarted = true;
	}

	public override void OnPointerUp (PointerEventData eventData)
	{
		// dragEndPos is the last mouse position Update saw, so any movement during the press turns
		// the release into a drag rather than a click.
		if (dragStartPos == dragEndPos) 
		{
			wasClicked = true;
		}
		else
		{
			wasClicked = false;
		}

		OnMouseDragEnded();

		wasDragStarted = false;
	}

	public override void OnPointerClick (PointerEventData eventData)
	{
		if (wasClicked)
		{
			base.OnPointerClick(eventData);
			OnMouseClick();
		}
	}


	protected override void Awake ()
	{
         // Shifting the base by offsetLimit makes the clamp range run from the initial position
         // minus twice the limit up to the initial position: initial x 100 and limit 20 give base
         // 80 and range 60 to 100.
         objectStartPos = objectToDrag.transform.localPosition - offsetLimit;
	}


	void Update()
	{
		if (wasDragStarted)
		{
			dragEndPos = Input.mousePosition;
			MoveElement ();
		}
	}



	void MoveElement()
	{
		// Mouse delta in screen pixels since the previous frame, applied unchanged to world
		// coordinates.
		Vector3 currentlyDraggedDuePosition = Input.mousePosition - dragPos;
		dragPos = Input.mousePosition;

		if (!blockAxisX) 
		{
			objectToDrag.transform.position = objectToDrag.transform.position.AddX (currentlyDraggedDuePosition.x);

			if (objectToDrag.transform.localPosition.x > objectStartPos.x + offsetLimit.x) 
			{
				objectToDrag.transform.localPosition = objectToDrag.transform.localPosition.ChangeX (objectStartPos.x + offsetLimit.x);
			}
			if (objectToDrag.transform.localPosition.x < objectStartPos.x - offsetLimit.x)
			{
				objectToDrag.transform.localPosition = objectToDrag.transform.localPosition.ChangeX (objectStartPos.x -offsetLimit.x);
			}
		}

		if (!blockAxisY) 
		{
			objectToDrag.transform.position = objectToDrag.transform.position.AddY (currentlyDraggedDuePosition.y);

			if (objectToDrag.transform.localPosition.y > objectStartPos.y + offsetLimit.y)
			{
				objectToDrag.transform.localPosition = objectToDrag.transform.localPosition.ChangeY (objectStartPos.y + offsetLimit.y);
			}
			else if (objectToDrag.transform.localPosition.y < objectStartPos.y - offsetLimit.y)
			{
				objectToDrag.transform.localPosition = objectToDrag.transform.localPosition.ChangeY (objectStartPos.y - offsetLimit.y);
			}
		}

		if (!blockAxisZ) 
		{
			// Input.mousePosition has z 0, so this adds nothing and only the Z clamp takes effect.
			objectToDrag.transform.position = objectToDrag.transform.position.AddZ (currentlyDraggedDuePosition.z);

			if (objectToDrag.transform.localPosition.z > objectStartPos.z + offsetLimit.z)
			{
				objectToDrag.transform.localPosition = objectToDrag.transform.localPosition.ChangeZ(objectStartPos.z + offsetLimit.z);
			}
			else if (objectToDrag.transform.localPosition.z < objectStartPos.z - offsetLimit.z)
			{
				objectToDrag.transform.localPosition = objectToDrag.transform.localPosition.ChangeZ(objectStartPos.z - offsetLimit.z);
			}
		}
	}
}
