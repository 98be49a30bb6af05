/*
 * Provides a scroll rect that ignores pointer dragging and moves only through ScrollToPhase. That
 * method starts a coroutine that eases verticalNormalizedPosition toward a target along a shared
 * curve. A new call stops any running animation first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIScrollRectDisabledUnityInput : ScrollRect
{
	Coroutine scrollToPhaseCoroutine;

	/// <summary>
	/// The empty drag handlers stop user input from moving the content.
	/// </summary>
	public override void OnBeginDrag(PointerEventData eventData) { }
	public override void OnDrag(PointerEventData eventData) { }
	public override void OnEndDrag(PointerEventData eventData) { }


	public void ScrollToPhase(float phase, float duration)
	{
		if (scrollToPhaseCoroutine != null)
		{
			StopCoroutine(scrollToPhaseCoroutine);
			scrollToPhaseCoroutine = null;
		}

		// Clearing velocity keeps leftover inertia from fighting the animation.
		velocity = Vector2.zero;
		scrollToPhaseCoroutine = StartCoroutine(ScrollToPhaseCor(phase, duration));
	}

	private IEnumerator ScrollToPhaseCor(float to, float duration)
	{
		float phase = 0;
		// The time scales with distance: moving 0.5 with a duration of 2 takes 1 second. Zero
		// distance makes each step infinite, so the loop ends after one frame.
		float realDuration = Mathf.Abs(verticalNormalizedPosition - to) * duration;
		float from = verticalNormalizedPosition;

		while (phase < 1)
		{
			Move(from, to, GetAnimationPhase(phase));
			yield return null;
			phase += Time.deltaTime / realDuration;
		}

		// The final call lands exactly on the target even if phase overshot 1.
		Move(from, to, 1);
		scrollToPhaseCoroutine = null;
	}

	private void Move(float from, float to, float phase)
	{
		verticalNormalizedPosition = Mathf.Lerp(from, to, phase);
	}

	private float GetAnimationPhase(float coroutinePhase)
	{
		return DBs.CommonVisuals.autoScrollCurve.Evaluate(coroutinePhase);
	}
}
