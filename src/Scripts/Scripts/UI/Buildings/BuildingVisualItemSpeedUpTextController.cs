/*
 * Plays the SpeedUp animator state on request and hides the text by zeroing its CanvasGroup alpha
 * when disabled.
 */
using UnityEngine;
using Sirenix.OdinInspector;

public class BuildingVisualItemSpeedUpTextController : MonoBehaviour
{
	[Required][SerializeField]
	Animator animator;

	const string SPEED_UP_STATE_NAME = "SpeedUp";

	public void PlaySpeedUpAnimation()
	{
		animator.Play (SPEED_UP_STATE_NAME);
	}

	void OnDisable()
	{
		GetComponent<CanvasGroup> ().alpha = 0;
	}
}
