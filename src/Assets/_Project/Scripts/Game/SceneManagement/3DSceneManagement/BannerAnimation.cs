/*
 * Plays one randomly chosen banner animation at a time from the children of WowAnim. A countdown
 * runs only while nothing is playing. When it expires, PlayRandomAnimation shows a random graphic
 * inside a random child, starts that child's Animator and attaches an end event. OnAnimationEnd
 * restarts the countdown and hides the graphic.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;
using Random = UnityEngine.Random;

public class BannerAnimation : MonoBehaviour
{
    [SerializeField] [Required] private Transform WowAnim;

    private float timeTillNextAnim = 10f;
    [SerializeField] private float delayBetweenAnimations = 15f;
    [SerializeField] private float animationDelayAfterStart = 10f;

    private int lastAnimPlayed = 9999;
    private bool isPlayingAnimation;
    private int childCount;
    private bool wasParticlesLast;
    private bool wasFlybyLast;
    
    private Animator currentAnimatedObject;
    private GameObject AnimObject;

    void Awake()
    {
        // Stored one below the real count, and integer Random.Range excludes its upper bound, so
        // picks fall in 0 to WowAnim.childCount - 2; with 5 children the indexes are 0 to 3.
        childCount = WowAnim.childCount - 1;
        // The first wait uses animationDelayAfterStart, and every later wait uses
        // delayBetweenAnimations set in OnAnimationEnd.
        timeTillNextAnim = animationDelayAfterStart;
    }

    void Update()
    {
        if (!isPlayingAnimation)
        {
            timeTillNextAnim -= Time.deltaTime;

            if (timeTillNextAnim <= 0)
            {
                PlayRandomAnimation();
            }
        }
    }

    private void PlayRandomAnimation()
    {
        lastAnimPlayed = Random.Range(0, childCount);

        // When the first roll lands on index 2 or above and the flag is unset, the index is
        // rerolled until it is 2 or above, and the flag is then set.
        if (lastAnimPlayed > 1 && wasFlybyLast == false)
        {
            do
            {
                lastAnimPlayed = Random.Range(0, childCount);
            } while (lastAnimPlayed < 2);

            int popUpGraphicIndex = Random.Range(0, WowAnim.GetChild(lastAnimPlayed).childCount);
            AnimObject = WowAnim.GetChild(lastAnimPlayed).GetChild(popUpGraphicIndex).gameObject;
            AnimObject.SetActive(true);
            currentAnimatedObject = WowAnim.GetChild(lastAnimPlayed).GetComponent<Animator>();
            wasFlybyLast = true;
        }
        else
        {
            int popUpGraphicIndex = Random.Range(0, WowAnim.GetChild(lastAnimPlayed).childCount);
            AnimObject = WowAnim.GetChild(lastAnimPlayed).GetChild(popUpGraphicIndex).gameObject;
            AnimObject.SetActive(true);
            currentAnimatedObject = WowAnim.GetChild(lastAnimPlayed).GetComponent<Animator>();
        }

        // Timing comes only from the controller's first clip, and the event naming OnAnimationEnd
        // is placed at its final time.
        var clip = currentAnimatedObject.runtimeAnimatorController.animationClips[0];
        var animationEndEvent = new AnimationEvent();
        animationEndEvent.functionName = "OnAnimationEnd";
        animationEndEvent.time = clip.length;

        clip.AddEvent(animationEndEvent);
        currentAnimatedObject.Play("bannerAnim");
        isPlayingAnimation = true;
    }

    public void OnAnimationEnd()
    {
        timeTillNextAnim = delayBetweenAnimations;
        isPlayingAnimation = false;
        AnimObject.SetActive(false);
    }
}
