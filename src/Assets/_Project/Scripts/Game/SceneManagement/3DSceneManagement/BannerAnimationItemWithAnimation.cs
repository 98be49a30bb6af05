/*
 * Base for items driven by one Animator: it plays the state named bannerAnim and reports duration
 * from the controller's first clip.
 */
using System.Linq;
using Sirenix.OdinInspector;
using UnityEngine;

public abstract class BannerAnimationItemWithAnimation : BannerAnimationWithSoundItem
{
	protected void PlayAnimation()
	{
		var animationClip = GetAnimationClip();
		GetAnimator().Play("bannerAnim");
	}

	protected void StopAnimation()
	{
		var animationClip = GetAnimationClip();
		GetAnimator().StopPlayback();
	}

	protected AnimationClip GetAnimationClip()
	{
		return GetAnimator().runtimeAnimatorController.animationClips[0];
	}

	protected float GetAnimationLength()
	{
		// Uses the parameter's default, not its current value: a 6 s clip with SpeedMulti 2
		// reports 3 s, and no such parameter means 1.
		var speedMultiParameter = GetAnimator().parameters.ToList().Find(x => x.name == "SpeedMulti");
		float speedMulti = speedMultiParameter?.defaultFloat ?? 1f;
		
		return GetAnimator().runtimeAnimatorController.animationClips[0].length / speedMulti;
	}

	protected abstract Animator GetAnimator();
}
