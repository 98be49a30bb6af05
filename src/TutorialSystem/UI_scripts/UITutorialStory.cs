/*
 * Shows and hides one tutorial story panel through the show and hide animations and an optional OK
 * button. During the show animation the child CanvasGroup is made non-interactive and stops
 * raycasts; both are restored when the animation ends. Hide starts the hide animation, and when it
 * ends the object is deactivated and the hide callback runs once. ForceHide skips the animation
 * and drops the callback. AnimListener passes animation start and end events on to actions.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Задает логику отображения истории туториала.
/// </summary>
public class UITutorialStory : MonoBehaviour
{
    [SerializeField]
    private GameObject buttonHolder;

    [SerializeField]
    private BaseAnimation showAnimator;
    
    [SerializeField]
    private BaseAnimation hideAnimator;

    private CanvasGroup canvasGroup;
    private Action onClickCallback;
    private Action onHideEndCallback;

    private bool IsButtonAvailalbe => buttonHolder != null;

    public void Show()
    {
        gameObject.SetActive(true);
		
		// Looked up on every show because the show animation's start handler uses it.
		canvasGroup = GetComponentInChildren<CanvasGroup>();
		
        showAnimator.StartAnimation(new AnimListener{OnStartAnim = TurnOffInteractable, OnEndAnim = TurnOnInteractable});
    }

    public void Hide(Action onHideEnd)
    {
        hideAnimator.StartAnimation(new AnimListener{OnEndAnim = OnAnimationEnd});
        onHideEndCallback = onHideEnd;

        if (IsButtonAvailalbe)
        {
            buttonHolder.SetActive(false);
        }
    }

    public void ForceHide()
    {
        if (IsButtonAvailalbe)
        {
            buttonHolder.SetActive(false);
        }
        
        StopAllCoroutines();
        gameObject.SetActive(false);
        onHideEndCallback = null;
    }

    public void ShowButton(Action callback)
    {
        onClickCallback = callback;

        if (IsButtonAvailalbe)
        {
            // Passing true also finds an inactive button. Clearing old listeners means repeated
            // calls never stack handlers.
            var button = buttonHolder.GetComponentInChildren<Button>(true);
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(OnButton);
            
            buttonHolder.SetActive(true);
        }
    }

    private void TurnOffInteractable()
    {
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
    }

    private void TurnOnInteractable()
    {
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;
    }

    private void OnButton()
    {
        // Each ShowButton call arms the stored callback for one click.
        onClickCallback();
        onClickCallback = null;
    }

    public void OnAnimationStart()
    {

    }

    /// <summary>
    /// Reached through the AnimListener that Hide passes to the hide animation.
    /// </summary>
    public void OnAnimationEnd()
    {
        gameObject.SetActive(false);
        onHideEndCallback();
        onHideEndCallback = null;
    }
    
    private class AnimListener : AnimationListener
    {
        public Action OnStartAnim;
        public Action OnEndAnim;

        public void OnAnimationEnd()
        {
            OnEndAnim?.Invoke();
        }

        public void OnAnimationStart()
        {
            OnStartAnim?.Invoke();
        }
    }
}
