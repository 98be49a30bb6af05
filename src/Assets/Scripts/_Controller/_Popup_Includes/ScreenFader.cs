/*
 * Runs one full-screen fade at a time. The overlay canvas is shown and the image tinted, then it
 * fades in along one curve, holds, fades out along another and is hidden again. Callbacks fire at
 * the start, at full cover and at the end. A request made while a fade is running is logged and
 * dropped.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class ScreenFader : Singleton<ScreenFader>
{
    [SerializeField]
    [Required]
    private GameObject canvas;
    [SerializeField]
    [Required]
    private Image fade;
    [SerializeField]
    private AnimationCurve fadeInCurve;
    [SerializeField]
    private AnimationCurve fadeOutCurve;

    private Coroutine activeCoroutine = null;
    
    protected override void Awakened()
    {
        base.Awakened();
        // The overlay stays hidden until a fade starts.
        canvas.gameObject.SetActive(false);
    }

    public void FadeInOut(float inDuration, float outDuration, Color fadeColor, float delayInFullyFaded = 0f, Action onStart = null, Action onFullyFaded = null, Action onEnd = null)
    {
        // activeCoroutine is cleared only after onEnd runs, so a FadeInOut call made from inside
        // onEnd is also refused.
        if (activeCoroutine != null) {
            Debug.Log("Cannot start new fade during last fade not ends!");
            return;
        }

        activeCoroutine = StartCoroutine(FadeInOutCor(inDuration, outDuration, fadeColor, delayInFullyFaded, onStart, onFullyFaded, onEnd));
    }

    private IEnumerator FadeInOutCor(float inDuration, float outDuration, Color fadeColor, float delayInFullyFaded = 0f, Action onStart = null, Action onFullyFaded = null, Action onEnd = null)
    {
        canvas.gameObject.SetActive(true);

        SetFadeColor(fadeColor);
        CallAction(onStart);
        yield return FadeIn(inDuration);
        CallAction(onFullyFaded);
        yield return Delay(delayInFullyFaded);
        yield return FadeOut(outDuration);
        CallAction(onEnd);

        activeCoroutine = null;

        canvas.gameObject.SetActive(false);
    }

    private IEnumerator FadeIn(float duration)
    {
        yield return Fade(RefreshFadeIn, duration);
    }

    private IEnumerator FadeOut(float duration)
    {
        yield return Fade(RefreshFadeOut, duration);
    }

    /// <summary>
    /// Phase grows by the frame time divided by duration. With a duration of 0.5 at 60 frames a
    /// second it grows about 0.033 per frame, which takes roughly 30 frames. The curve is sampled
    /// at 0 before the first frame wait and at exactly 1 after the loop, so the end value is
    /// applied even when phase overshoots. A zero duration makes the step infinite, and the loop
    /// ends after one frame.
    /// </summary>
    private IEnumerator Fade(Action<float> refreshAction, float duration)
    {
        float phase = 0f;
        while (phase < 1) {
            refreshAction(phase);
            yield return null;
            phase += Time.deltaTime / duration;
        }
        refreshAction(1f);
    }

    private IEnumerator Delay(float delay)
    {
        yield return new WaitForSeconds(delay);
    }

    private void SetFadeColor(Color color)
    {
        fade.color = color;
    }

    private void RefreshFadeIn(float phase)
    {
        RefreshFade(fadeInCurve, phase);
    }

    private void RefreshFadeOut(float phase)
    {
        RefreshFade(fadeOutCurve, phase);
    }

    private void RefreshFade(AnimationCurve curve, float phase)
    {
        fade.color = fade.color.ChangeA(curve.Evaluate(phase));
    }

    private void CallAction(Action action)
    {
        if (action != null) {
            action();
        }
    }
}
