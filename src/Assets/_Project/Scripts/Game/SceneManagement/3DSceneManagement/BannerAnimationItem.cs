using UnityEngine;

// One banner animation that BannerAnimationController can play on the banner.
public interface BannerAnimationItem
{
	void Init();
	float PlayAnimation(Transform waterfall);
	void OnAnimationEnd();
	AudioClip GetSfxAudioClip();
	float GetSfxTimeOffset();
}
