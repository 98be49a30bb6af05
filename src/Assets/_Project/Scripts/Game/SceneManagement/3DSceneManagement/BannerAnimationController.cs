/*
 * Plays banner animations one at a time in an endless chain: a delay coroutine calls
 * PlayRandomAnimation, which plays the already picked nextItem and picks the following one, and a
 * second coroutine calls OnAnimationEnd when the clip ends, which resets the item and starts the
 * next delay. Each item's sound is scheduled when the item is picked, one wait ahead of its play.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;
using UnityEngine;

public class BannerAnimationController : DoubleSingletonFixMe<BannerAnimationController> 
{

	public enum DisplayMode
	{
		Normal,
		TestAll,
		TestSingle
	}

	[SerializeField] private float delayBetween = 15;
	[SerializeField] private float delayAfterStart = 10;
	[SerializeField, Required] private List<BannerAnimationParticleItem> particleItems;
	[SerializeField, Required] private List<BannerAnimationStaticItem> staticItems;
	[SerializeField, Required] private List<BannerAnimationSpawnableItem> spawnableItems;
	[SerializeField, Required] private Transform waterfall;
	[SerializeField] private DisplayMode displayMode;
	/// <summary>
	/// 1-based index into GetAllItems; with 2 particle items, 3 selects the first static item.
	/// </summary>
	[SerializeField, ShowIf("isTestSingleMode")] private int testSingleItemOrder = 1;

	private bool isTestSingleMode => displayMode == DisplayMode.TestSingle;

	private float timeToNextAnimation = float.PositiveInfinity;
	private int testModeLastItemIndex = -1;

	private BannerAnimationItem lastItem;
	private BannerAnimationItem currentItem;
	private BannerAnimationItem nextItem;

	protected override void Awakened()
	{
		Init();
	}

	private void Init()
	{
		Singleton<SoundManager>.Instance.StopAllBannerAnimationSounds();
		foreach (var item in GetAllItems()) {
			item.Init();
		}
		// Sound and first play share one delay: delayAfterStart 10 with a sound offset of 2 plays
		// the sound at 12 s and the animation at 10 s.
		SetNextItem(GetDelayAfterStart());
		StartRandomAnimationAfterTime(GetDelayAfterStart());
	}

	private void PlayRandomAnimation()
	{
		// A call while an item still plays only logs and schedules nothing.
		if (currentItem == null) {
			currentItem = nextItem;
			lastItem = currentItem;
			var animationLength = currentItem.PlayAnimation(waterfall);
			StartCoroutine(OngoingAnimationCor(animationLength));
			// With length 4 and delayBetween 15, the next play comes at 18.97 s and its sound at
			// 19 s plus its offset.
			SetNextItem(animationLength + GetDelayBetween());
		} else {
			Debug.LogError("Multiple animations");
		}
	}

	private void SetNextItem(float delay)
	{
		nextItem = GetRandomAnimation();
		PlayBannerSoundFromNextAnimation(nextItem, delay);
	}

	private void PlayBannerSoundFromNextAnimation(BannerAnimationItem bannerItem, float delay)
	{
		var audioClip = bannerItem.GetSfxAudioClip();
		if (audioClip != null) {
			Singleton<SoundManager>.Instance.PlayOneShotBannerAnimation(audioClip, delay + bannerItem.GetSfxTimeOffset());
		}
	}

	private BannerAnimationItem GetRandomAnimation()
	{
		var allItems = GetAllItems();
		BannerAnimationItem itemToPlayNext = null;
		if (displayMode == DisplayMode.Normal) {
			// From PlayRandomAnimation, lastItem is the item just started, so the loop rerolls
			// until it gets a different one; with no lastItem or a single item, any pick is taken.
			if (lastItem == null || allItems.Count == 1) {
				itemToPlayNext = allItems.RandomElement();
			} else {
				while (true) {
					itemToPlayNext = allItems.RandomElement();
					if (itemToPlayNext != lastItem) {
						break;
					}
				}
			}
		} else if (displayMode == DisplayMode.TestAll) {
			// With 3 items this picks 0, 1, 2, then wraps to 0.
			int itemToPlayIndex = testModeLastItemIndex + 1;
			if (itemToPlayIndex >= allItems.Count) {
				itemToPlayIndex = 0;
				Debug.Log($"{nameof(BannerAnimationController)} - All anims played!");
			}
			itemToPlayNext = allItems[itemToPlayIndex];
			testModeLastItemIndex = itemToPlayIndex;
		} else if (displayMode == DisplayMode.TestSingle) {
			itemToPlayNext = allItems[testSingleItemOrder - 1];
		} else {
			Debug.LogError("Not supported display mode");
		}
		return itemToPlayNext;
	}

	private void OnAnimationEnd()
	{
		currentItem.OnAnimationEnd();
		lastItem = currentItem;
		currentItem = null;
		StartRandomAnimationAfterTime(GetDelayBetween());
	}

	private void StartRandomAnimationAfterTime(float delay)
	{
		StartCoroutine(DelayBetweenAnimationCor(delay));
	}

	private IEnumerator DelayBetweenAnimationCor(float delayLength)
	{
		yield return new WaitForSeconds(delayLength);
		PlayRandomAnimation();
	}

	private IEnumerator OngoingAnimationCor(float animationLength)
	{
		// Ends 0.03 s early, at 3.97 s for a 4 s clip, so the reset runs before the clip rests on
		// its last frame.
		const float offsetToAvoidStandingStill = 0.03f;
		yield return new WaitForSeconds(animationLength - offsetToAvoidStandingStill);
        OnAnimationEnd();
	}

	/// <summary>
	/// Builds a fresh list on each call, ordered particle, static, spawnable; the test-mode indexes
	/// follow this order.
	/// </summary>
	private List<BannerAnimationItem> GetAllItems()
	{
		List<BannerAnimationItem> allItems = new List<BannerAnimationItem>();
		allItems.AddRange(particleItems);
		allItems.AddRange(staticItems);
		allItems.AddRange(spawnableItems);
		return allItems;
	}

	/// <summary>
	/// TestAll waits 1 s, and every other non-Normal mode waits 5 s.
	/// </summary>
	private float GetDelayBetween()
	{
		if (displayMode == DisplayMode.Normal) {
			return delayBetween;
		}
		if (displayMode == DisplayMode.TestAll) {
			return 1f;
		}
		return 5f;
	}

	private float GetDelayAfterStart()
	{
		if (displayMode == DisplayMode.Normal) {
			return delayAfterStart;
		}
		return 5f;
	}
}
