/*
 * Spins a prize wheel to a preselected piece and reports that piece's multiplier when it stops.
 * Init restores the saved angle and computes the slice width, so it must run before SpinTheWheel.
 * A spin draws a multiplier by fixed weights, picks a piece showing it, and computes a target
 * angle. A coroutine then eases the board there over rotationTime seconds while an input blocker
 * is shown. Finally it saves the final angle and invokes the callback.
 */
using System.Collections;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

public class FortuneWheelController : MonoBehaviour 
{
	[SerializeField][Required]
	GameObject board;

	[SerializeField][Required]
	GameObject inputBlocker;

	[SerializeField]
	int rotationTime = 5;

	[SerializeField]
	int rotationsPerSecond = 10;

	[SerializeField]
	AnimationCurve animationCurve;

    [SerializeField][Range(0.05f, 0.45f)]
    float centerDeviation = 0.2f;

    [SerializeField]
    List<FortuneWheelPiece> fortuneWheelPieces;


	bool spinning;

	float anglePerItem;

	public void Init()
	{
		board.transform.eulerAngles = new Vector3 (0, 0, (float)DeviceData.LastFortuneWheelAngle);
		spinning = false;
		// Each piece gets an equal slice, for example 360 / 8 = 45 degrees.
		anglePerItem = 360f / fortuneWheelPieces.Count;
	}

	public void SpinTheWheel(System.Action<int> onSpinEnded)
	{	
		Singleton<SoundManager>.Instance.PlaySound(SoundType.FortuneWheelSpin);

		inputBlocker.SetActive(true);

		board.transform.eulerAngles = new Vector3(0, 0, 0);

		int piece = FakeRandomElem ();

		float devRelativelyToCenter = Random.Range( -centerDeviation, centerDeviation);

        int multiplier = fortuneWheelPieces[piece].Multiplier;

        // Adds negative full turns (360 × rotationsPerSecond × rotationTime) to an offset to the
        // piece's centre, shifted by up to ±centerDeviation of a slice. With 8 pieces, piece 2,
        // deviation 0 and defaults 10 and 5: -(18000 + 45 + 1) + (90 + 22.5) = -17933.5.
        float angle = -(360 * this.rotationsPerSecond * this.rotationTime + anglePerItem + 1) + (piece 
            * anglePerItem + anglePerItem / 2 + anglePerItem * devRelativelyToCenter);

        this.StartCoroutine(this.SpinTheWheel(this.rotationTime, angle, multiplier, onSpinEnded));
	}

	int FakeRandomElem ()
	{
		List<ObjectWithProbability<int>> multiplierValues = new List<ObjectWithProbability<int>> () 
		{
			new ObjectWithProbability<int> (2, 0.5f),
			new ObjectWithProbability<int> (3, 0.375f),
			new ObjectWithProbability<int> (4, 0.125f),
		};

		// The weighted draw decides the prize, and the wheel only picks which matching slice to
		// land on.
		int winningMultiplier = multiplierValues.RandomWithProbability<int> ();

		List<FortuneWheelPiece> mathingItems = fortuneWheelPieces.FindAll (x => x.Multiplier == winningMultiplier);
		FortuneWheelPiece piece = mathingItems.RandomElement ();

		return fortuneWheelPieces.IndexOf (piece);
	}

    private IEnumerator SpinTheWheel(float time, float finishAngle, int multiplier, System.Action<int> onSpinEnded)
    {
        this.spinning = true;

        float timer = 0.0f;
        float startAngle = board.transform.eulerAngles.z;

        while (timer < time)
        {
            timer += Time.deltaTime;

            // The last frame can push timer/time past 1, so the end angle is finishAngle times the
            // curve value at that point.
            float angle = finishAngle * this.animationCurve.Evaluate(timer / time);

            board.transform.eulerAngles = new Vector3(0.0f, 0.0f, angle + startAngle);
            yield return null;
        }

        this.spinning = false;

		this.inputBlocker.SetActive(false);
		DeviceData.LastFortuneWheelAngle = board.transform.eulerAngles.z;

		onSpinEnded (multiplier);

    }
}
