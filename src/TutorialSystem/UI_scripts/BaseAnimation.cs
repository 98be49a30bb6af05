using System;
using System.Collections;
using UnityEngine;

// A timed animation of its object: reports its start, plays over its duration, then reports its end;
// asked again while it plays, it goes on playing.
public class BaseAnimation : MonoBehaviour
{
    [SerializeField]
    protected float duration = 0.5f;

    public Action OnAnimationEnd = () => { };

    private bool isPlaying;

    public void StartAnimation(AnimationListener listener = null)
    {
        // A call during play is ignored, and so is the listener passed with it.
        if (!isPlaying)
            StartCoroutine(Play(listener));
    }

    private void OnDisable()
    {
        // Disabling stops the coroutine mid-play. Clearing the flag lets the next start play, but
        // no end callbacks fire for the cut play.
        isPlaying = false;
    }

    private IEnumerator Play(AnimationListener listener)
    {
        isPlaying = true;
        listener?.OnAnimationStart();
        // With a duration of 0 or less, no frame runs in the loop and the animation jumps to phase
        // 1.
        for (float time = 0; time < duration; time += Time.deltaTime)
        {
            Animate(time / duration);
            yield return null;
        }
        // The loop exits before time reaches duration, so the final pose is set here at exactly
        // phase 1.
        Animate(1);
        isPlaying = false;
        listener?.OnAnimationEnd();
        OnAnimationEnd();
    }

    // Shows the animation at a phase between 0 and 1.
    protected virtual void Animate(float phase)
    {
    }
}
