/*
 * Plays an inspector-assigned particle system as a banner animation step and returns how long to
 * wait for it.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

[Serializable]
public class BannerAnimationParticleItem : BannerAnimationWithSoundItem
{
	[SerializeField, Required] private ParticleSystem particleSystem;

	public override void Init()
	{
		
	}

	public override float PlayAnimation(Transform waterfall)
	{
		particleSystem.Play(true);
		// The wait is the start lifetime's upper constant, which in Constant mode is the single
		// lifetime value.
		return particleSystem.main.startLifetime.constantMax;
	}

	public override void OnAnimationEnd()
	{
		
	}
}
