/*
 * Scales the object from the local scale it had at initialization, using interpolated ratio data
 * either uniformly or per axis.
 */
using UnityEngine;

public class RatioScale : RatioDependent<RatioScaleData>
{
	//  VARIABLES  //
	private Vector3 startScale;
	[SerializeField] private bool isUniformScale = true;


	////////////////////////
	//  INIT & TERMINATE  //
	////////////////////////
	protected override void Initialize()
	{
		// Captured once, so each refresh multiplies the original scale and repeated refreshes
		// don't compound.
		startScale = transform.localScale;

		base.Initialize();
	}


	/////////////
	//  PUBLIC  //
	/////////////
	protected override RatioScaleData GetDefaultData()
	{
		return new RatioScaleData
		{
			uniformScale = 1.0f,
			notUniformScale = Vector2.one,
		};
	}


	/////////////
	//  VISUAL  //
	/////////////
	protected override void RefreshVisuals()
	{
		RatioScaleData data = GetInterpolatedData();
		Vector3 newScale = startScale;

		if (isUniformScale)
		{
			// The uniform branch scales all three axes, so a start of (2,2,2) with uniformScale
			// 1.5 gives (3,3,3).
			newScale = startScale * data.uniformScale;
		}
		else
		{
			newScale = newScale.MultiplyX(data.notUniformScale.x);
			newScale = newScale.MultiplyY(data.notUniformScale.y);
		}

		transform.localScale = newScale;
	}
}
