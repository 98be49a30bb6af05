/*
 * Shows the tutorial arrow for a set time, then calls the stored callback once and discards
 * itself; OnGuyButton ends the wait early with the same result. If a popup opens while the arrow
 * is shown, the arrow hides until the popup closes. It then reappears with the full duration, as
 * long as the callback is still set. Discard hides the arrow, drops both popup subscriptions and
 * clears the callback, which makes IsEnable false.
 */
using System;
using System.Collections;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// Управление поведением индикатора-стрелки тутора.
/// </summary>
public class TutorialOverlayIndicatorController : MonoBehaviour
{
    [SerializeField, Required]
    private TutorialIndicatorAnimations animations;

    [SerializeField, Required]
    private CanvasGroup canvasGroup;

    /// <summary>
    /// Подписчик события.
    /// </summary>
    private Action callback;

    /// <summary>
    /// Сколько показывается стрелка.
    /// </summary>
    private float duration;

    private Coroutine delayCor;

    /// <summary>
    /// Активен ли сейчас туториал.
    /// </summary>
    public bool IsEnable => callback != null;

    /// <summary>
    /// Чтобы показать - показываем стрелку на указанное время..
    /// При истечении времени - подаем сигнал о завершении.
    /// </summary>
    public void DisplayIndicator(float duration, Action action)
    {
        animations.Show();

        callback = action;
        this.duration = duration;
        delayCor = StartCoroutine(DelayCor());

        canvasGroup.interactable = true;

        // Subscribed again on each show. OnPopupOpened removes itself, so it fires once per show.
        PopupManager.OnPopupOpened += OnPopupOpened;
    }

    private void OnPopupOpened()
    {
        PopupManager.OnPopupOpened -= OnPopupOpened;

        PopupManager.OnPopupClosed += OnPopupClosed;

        Hide();
    }

    private void OnPopupClosed()
    {
        PopupManager.OnPopupClosed -= OnPopupClosed;

        if (IsEnable)
        {
            // A restart gets the full duration again, not the time that was left.
            DisplayIndicator(duration, callback);
        }
    }

    [Button]
    public void DebugShow()
    {
        animations.Show();
    }

    [Button]
    public void DebugHide()
    {
        animations.Hide();
    }

    public void OnGuyButton()
    {
        // Does nothing unless the timer is running, for example while a popup has hidden the
        // arrow.
        if (delayCor != null)
        {
            StopCoroutine(delayCor);
            delayCor = null;
            CallCallback();
        }
    }

    public void Discard()
    {
        Hide();
        
        PopupManager.OnPopupOpened -= OnPopupOpened;
        PopupManager.OnPopupClosed -= OnPopupClosed;
        
        callback = null;
    }

    public void Hide()
    {
        // The hide animation is started only on an active object, since a coroutine cannot start
        // on an inactive one.
        if (animations.isActiveAndEnabled)
        {
            animations.Hide();
        }

        if (delayCor != null)
        {
            StopCoroutine(delayCor);
            delayCor = null;
        }

        canvasGroup.interactable = false;
    }

    private IEnumerator DelayCor()
    {
        var timeLeft = 0.0f;

        // Counts real frame time; a duration of 5 at 60 fps takes about 300 frames.
        while (timeLeft < duration)
        {
            yield return null;
            timeLeft += Time.deltaTime;
        }

        CallCallback();
    }

    private void CallCallback()
    {
        // The callback runs first, and Discard then clears it, so it fires at most once per
        // display.
        callback();
        Discard();
    }
}
