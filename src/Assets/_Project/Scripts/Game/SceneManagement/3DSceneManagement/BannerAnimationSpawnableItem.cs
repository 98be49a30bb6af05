/*
 * Spawns a prefab under the given parent, optionally swaps in another animator controller, plays
 * it through the base class and returns its length. OnAnimationEnd destroys the spawned object, so
 * it must only follow PlayAnimation.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

[Serializable]
public class BannerAnimationSpawnableItem : BannerAnimationItemWithAnimation, BannerAnimationItem
{
	[SerializeField, Required] private GameObject prefab;
	[SerializeField] private bool hasMultipleAnimationControllers;
	[SerializeField, ShowIf(nameof(hasMultipleAnimationControllers))] private List<RuntimeAnimatorController> runtimeAnimatorControllers;

	protected Animator animator;
	
	public override void Init()
	{

	}

	public override float PlayAnimation(Transform waterfall)
	{
		SpawnItem(waterfall);
		if (hasMultipleAnimationControllers) {
			// Picks from the inspector list via RandomElement, overriding the prefab's own
			// controller.
			animator.runtimeAnimatorController = runtimeAnimatorControllers.RandomElement();
		}
		PlayAnimation();
		return GetAnimationLength();
	}

	public override void OnAnimationEnd()
	{
		UnityEngine.Object.Destroy(animator.gameObject);
	}

	protected void SpawnItem(Transform waterfall)
	{
		animator = UnityEngine.Object.Instantiate(prefab, waterfall).GetComponent<Animator>();
	}

	protected override Animator GetAnimator()
	{
		return animator;
	}
}
