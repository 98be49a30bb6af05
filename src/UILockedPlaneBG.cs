using UnityEngine.UI;
using UnityEngine;
using Sirenix.OdinInspector;

/// <summary>
/// Covers a locked plane with a background. The background can be shown, hidden at once, or hidden
/// through an animation that OnOpenAnimationEnd finishes.
/// </summary>
public class UILockedPlaneBG : MonoBehaviour
{
    [SerializeField, Required]
    private Animator animator;
    [SerializeField, Required]
    private RectTransform bg;
    private bool opening;
    public void Close()
    {
        gameObject.SetActive(true);
        animator.enabled = false;
    }

    public void Open(bool animation)
    {
        if (animation)
        {
            gameObject.SetActive(true);
            animator.enabled = true;
            // Marks an animation in progress so that OnDisable can complete it.
            opening = true;
        }
        else
        {
            gameObject.SetActive(false);
            animator.enabled = false;
        }
    }

    public void OnOpenAnimationEnd()
    {
        animator.enabled = false;
        gameObject.SetActive(false);
        opening = false;
    }

    private void OnDisable()
    {
        // If the object is disabled mid-animation, the background snaps to y -265 and is hidden
        // without animating.
        if (opening)
        {
            opening = false;
            bg.anchoredPosition = bg.anchoredPosition.ChangeY(-265);
            Open(false);
        }
    }
}
