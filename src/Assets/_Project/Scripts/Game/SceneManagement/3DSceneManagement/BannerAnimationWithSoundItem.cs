/*
 * Sound data for banner items: the controller plays audioClip timeOffset seconds after the item's
 * scheduled start, and plays no sound when the clip is null.
 */
using UnityEngine;

public abstract class BannerAnimationWithSoundItem : BannerAnimationItem
{
	[SerializeField] private AudioClip audioClip;
	[SerializeField] private float timeOffset;
	public abstract void Init();
	public abstract void OnAnimationEnd();
	public abstract float PlayAnimation(Transform waterfall);

	public AudioClip GetSfxAudioClip()
	{
		return audioClip;
	}

	public float GetSfxTimeOffset()
	{
		return timeOffset;
	}
}
