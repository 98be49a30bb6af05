/*
 * Decides at each press start whether a scroll gesture may begin by raycasting UI graphics at the
 * pointer. Update checks for a mouse-down or a first touch in its Began phase, and only then calls
 * SendRaycast. SendRaycast sets shouldBlockInput, which other code reads through
 * IsScrollingPossible. Scrolling is allowed when one of the catcher objects was hit and every hit
 * listed before it lies inside that catcher.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIScrollRectInputBlocker : MonoBehaviour
{
    [SerializeField] 
    [Required] 
    private GraphicRaycaster raycaster = null;
    
    [SerializeField] 
    [Required] 
    private EventSystem eventSystem = null;
    
    [SerializeField] 
    [Required] 
    private List<GameObject> scrollRectInputCatchers = null;
    
    private PointerEventData pointerData = null;

    private bool shouldBlockInput;

    public bool IsScrollingPossible => !shouldBlockInput;

    void Update()
    {
        if (IsInput())
        {
            SendRaycast();
        }
    }

    private void SendRaycast()
    {
        pointerData = new PointerEventData(eventSystem);
        // The first touch takes precedence over the mouse position when any touch exists.
        pointerData.position = Input.touchCount > 0
            ? Input.GetTouch(0).position
            : (Vector2)Input.mousePosition;

        var results = new List<RaycastResult>();
        raycaster.Raycast(pointerData, results);

        // A press that hits nothing leaves shouldBlockInput at its previous value.
        if (results.Count > 0)
        {
            for (int i = 0; i < scrollRectInputCatchers.Count; i++)
            {
                GameObject target = scrollRectInputCatchers[i];
                // An index of -1 means this catcher was not hit, so AreChildOf returns false for
                // it.
                int index = GetIndexInResults(results, target);
                
                bool areChildOf = AreChildOf(results, index, target);
                
                if (areChildOf)
                {
                    shouldBlockInput = false;
                    return;
                }
            }

            shouldBlockInput = true;
        }
    }
    
    /// <summary>
    /// Returns true only if each of the first elementsCount results descends from targetParent. A
    /// count of 0 gives true, and a negative count gives false. For example, with hits [A, B,
    /// Catcher] the count is 2, and both A and B must be inside Catcher.
    /// </summary>
    private bool AreChildOf(List<RaycastResult> objecs, int elementsCount, GameObject targetParent)
    {
        bool result = false;
        
        if (elementsCount >= 0)
        {
            result = true;
            for (int i = 0; i < elementsCount; i++)
            {
                result = IsChildOf(objecs[i].gameObject, targetParent);
                if (!result)
                {
                    break;
                }
            }
        }

        return result;
    }

    private bool IsChildOf(GameObject child, GameObject targetParent)
    {
        // The walk starts at the parent, so an object is never counted as a child of itself.
        Transform objectParent = child.transform.parent;

        bool result = false;
        do
        {
            if (objectParent != null)
            {
                if (objectParent.gameObject == targetParent)
                {
                    result = true;
                }

                objectParent = objectParent.transform.parent;
            }
        } while (objectParent != null && !result);

        return result;
    }

    private int GetIndexInResults(List<RaycastResult> results, GameObject target)
    {
        for (int i = 0; i < results.Count; i++)
        {
            if (results[i].gameObject == target)
            {
                return i;
            }
        }

        return -1;
    }

    private bool IsInput()
    {
        return Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began);
    }
}
