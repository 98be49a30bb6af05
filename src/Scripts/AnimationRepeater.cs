/*
 * Replays a named Animator state at a fixed interval and passes a sound clip to the SoundManager
 * with each play. Awake starts the loop when autoStart is set; otherwise a caller must call Init.
 * Each call to Init starts another independent loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class AnimationRepeater : MonoBehaviour
{
    [SerializeField] private Animator animator;
    [SerializeField] private string animationName;
    [SerializeField] private AudioClip audioClip;
    [SerializeField] private float clipTimeOffset;
    [SerializeField] private bool autoStart = true;
    [SerializeField] private float repeatFrequency = 8f;

    private void Awake()
    {
        if (autoStart)
        {
            Init();
        }
    }
    
    public void Init()
    {
        StartCoroutine(RepeatAnimation());
    }

    private IEnumerator RepeatAnimation()
    {
        ScheduleSound();
        
        // The first sound is scheduled before this wait, but the first animation only plays after
        // it. Each sound is therefore queued one interval ahead of the play it belongs to.
        yield return new WaitForSeconds(repeatFrequency);
        
        while (true)
        {
            // While the animator is missing, the loop keeps waiting but schedules no further
            // sounds.
            if (animator != null)
            {
                animator.Play(animationName);
                ScheduleSound();
            }

            yield return new WaitForSeconds(repeatFrequency);
        }
    }

    private void ScheduleSound()
    {
        if (audioClip != null)
        {
            // The second argument is repeatFrequency plus clipTimeOffset, so the defaults of 8
            // with an offset of 0.5 pass 8.5.
            Singleton<SoundManager>.Instance.PlayOneShotBannerAnimation(audioClip, repeatFrequency + clipTimeOffset);
        }
    }
}
