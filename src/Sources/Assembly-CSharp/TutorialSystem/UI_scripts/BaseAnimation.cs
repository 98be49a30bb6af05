using System;
using System.Collections;
using UnityEngine;

// A timed animation of its object: reports its start, plays over its duration, then reports its end.
public class BaseAnimation : MonoBehaviour
{
    [SerializeField]
    protected float duration = 0.5f;

    public Action OnAnimationEnd = () => { };

    public void StartAnimation(AnimationListener listener = null)
    {
        StopAllCoroutines();
        StartCoroutine(Play(listener));
    }

    private IEnumerator Play(AnimationListener listener)
    {
        listener?.OnAnimationStart();
        for (float time = 0; time < duration; time += Time.deltaTime)
        {
            Animate(time / duration);
            yield return null;
        }
        Animate(1);
        listener?.OnAnimationEnd();
        OnAnimationEnd();
    }

    // Shows the animation at a phase between 0 and 1.
    protected virtual void Animate(float phase)
    {
    }
}
