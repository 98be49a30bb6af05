/*
 * Static banner item: Init caches every Animator under the root, inactive ones included, and parks
 * them disabled at frame 0. PlayAnimation re-enables them and plays the root, and OnAnimationEnd
 * parks them again.
 */
using System;
using System.Linq;
using Sirenix.OdinInspector;
using UnityEngine;

[Serializable]
public class BannerAnimationStaticItem : BannerAnimationItemWithAnimation, BannerAnimationItem
{
	[SerializeField, Required] private Animator animator;

	private Animator[] allAnimators;

	public override void Init()
	{
		// Must run before the other methods, which read allAnimators.
		allAnimators = animator.gameObject.GetComponentsInChildren<Animator>(true).ToArray();
		SetStartPositionsAndDisableAnimators();
	}

	public override float PlayAnimation(Transform waterfall)
	{
		EnableAnimators();
		PlayAnimation();
		return GetAnimationLength();
	}

	public override void OnAnimationEnd()
	{
		SetStartPositionsAndDisableAnimators();
	}

	protected override Animator GetAnimator()
	{
		return animator;
	}

	private void SetStartPositionsAndDisableAnimators()
	{
		for (int i = 0; i < allAnimators.Length; i++) {
			allAnimators[i].enabled = false;
			// Samples frame 0 of each animator's first clip so its object shows the start pose
			// while disabled.
			allAnimators[i].runtimeAnimatorController.animationClips[0].SampleAnimation(allAnimators[i].gameObject, 0f);
		}
	}

	private void EnableAnimators()
	{
		for (int i = 0; i < allAnimators.Length; i++) {
			allAnimators[i].enabled = true;
		}
	}

}
