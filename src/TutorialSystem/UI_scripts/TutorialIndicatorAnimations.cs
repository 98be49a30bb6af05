/*
 * Animates the tutorial arrow with coroutines. Show slides it from showFromPosition to
 * showToPosition while curves drive its rotation, then runs an idle rotation loop with no end.
 * Hide slides it back to showFromPosition from wherever it currently is and then deactivates it.
 * Both entry points stop all running coroutines first, so either one takes over from the current
 * pose. Each phase grows by Time.deltaTime divided by a duration, so one pass lasts about that
 * many seconds.
 */
using System.Collections;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// Анимации для стрелочки туториала. Показать /спрятать.
/// </summary>
public class TutorialIndicatorAnimations : MonoBehaviour
{
    [SerializeField, Required]
    private RectTransform rect;

    [SerializeField]
    private float showDuration;

    [SerializeField]
    private Vector3 showFromPosition;

    [SerializeField]
    private Vector3 showToPosition;
    
    [SerializeField]
    private AnimationCurve showPositionCurve;

    [SerializeField]
    private float idleDuration;

    [SerializeField]
    private AnimationCurve showRotationCurve;

    [SerializeField]
    private AnimationCurve idleRotationCurve;
    
    public void Show()
    {
        StopAllCoroutines();
        gameObject.SetActive(true);
        StartCoroutine(ShowCor());
    }

    private IEnumerator ShowCor()
    {
        var phase = 0f;
        // Phase 0 is drawn before the first increment. The last step can overshoot, so the exact
        // end pose is set after the loop. For example, with showDuration 0.5 and frames of 0.2 s
        // the phases are 0, 0.4 and 0.8, then 1.2 ends the loop.
        while (phase < 1f)
        {
            RefreshShowAnimation(phase);

            yield return null;

            phase += Time.deltaTime / showDuration;
        }

        RefreshShowAnimation(1f);

        StartCoroutine(IdleCor());
    }

    private void RefreshShowAnimation(float phase)
    {
        rect.anchoredPosition = Vector3.Lerp(showFromPosition, showToPosition, showPositionCurve.Evaluate(phase));
        // The curve value becomes the Z Euler angle; the other angles are kept.
        transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.ChangeZ(showRotationCurve.Evaluate(phase)));
    }

    private IEnumerator IdleCor()
    {
        var phase = 0f;
        while (phase < 1f)
        {
            RefreshIdleAnimation(phase);

            yield return null;

            phase += Time.deltaTime / idleDuration;
            // The phase wraps modulo 1, so it never reaches 1. The loop only ends through
            // StopAllCoroutines. With idleDuration 2, a phase of 0.95 plus 0.1 becomes 0.05.
            phase %= 1;
        }
    }

    private void RefreshIdleAnimation(float phase)
    {
        transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.ChangeZ(idleRotationCurve.Evaluate(phase)));
    }

    public void Hide()
    {
        StopAllCoroutines();
        // Captures the pose at this moment, so hiding starts from wherever the show or idle
        // animation left the arrow.
        StartCoroutine(HideCor(rect.anchoredPosition, transform.rotation.eulerAngles.z));
    }

    private IEnumerator HideCor(Vector3 fromPosition, float fromRotation)
    {
        var phase = 0f;
        while (phase < 1f)
        {
            RefreshHideAnimation(fromPosition, fromRotation, phase);

            yield return null;

            phase += Time.deltaTime / showDuration;
        }

        RefreshHideAnimation(fromPosition, fromRotation, phase);

        gameObject.SetActive(false);
    }

    private void RefreshHideAnimation(Vector3 fromPosition, float fromRotation, float phase)
    {
        // The rotation eases toward identity by lerping from the current rotation each frame,
        // while the position goes linearly back to the start point.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.identity, phase);
        
        rect.anchoredPosition = Vector3.Lerp(fromPosition, showFromPosition, phase);
    }
}
