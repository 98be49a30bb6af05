/*
 * Fades an Image's alpha in from 0 to floatMaxAlpha each time the object is enabled. OnEnable
 * starts the fade coroutine and OnDisable stops it. Because phase restarts at 0, every re-enable
 * replays the fade from transparent.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FadeInOnEnable : MonoBehaviour
{
    #region Inspector serializable fields
    [SerializeField] private Image image;
    [SerializeField] private float floatMaxAlpha;
    [SerializeField] private float duration;
    [SerializeField] private AnimationCurve curve;
    #endregion

    #region Private variables
    Coroutine fadeCor;
    #endregion

    #region UNITY BUILT IN METHODS
    private void OnEnable()
    {
        fadeCor = StartCoroutine(FadeCor());
    }

    private void OnDisable()
    {
        if (fadeCor != null)
        {
            StopCoroutine(fadeCor);
            fadeCor = null;
        }
    }
    #endregion

    #region COROUTINES
    IEnumerator FadeCor()
    {
        float phase = 0;

        while (phase < 1f)
        {
            RefreshVisual(phase);
            yield return null;

            // Phase grows by one unit per duration seconds. The step that would pass 1 ends the
            // loop, and RefreshVisual(1) then sets the exact final alpha.
            phase += Time.deltaTime / duration;
        }

        RefreshVisual(1);
        fadeCor = null;
    }
    #endregion

    #region PRIVATE METHODS
    private void RefreshVisual(float phase)
    {
        // The curve reshapes phase before the lerp, and Lerp clamps t to 0..1. For example, with
        // floatMaxAlpha 0.8 and a curve value of 0.5, the alpha passed to ChangeA is 0.4.
        image.color = image.color.ChangeA(Mathf.Lerp(0, floatMaxAlpha, curve.Evaluate(phase)));
    }
    #endregion
}
