/*
 * Holds uniform and per-axis scale values and makes a new instance by lerping each field between
 * two inputs.
 */
using UnityEngine;

[System.Serializable]
public class RatioScaleData : RatioInterpolable<RatioScaleData>
{
	//  PUBLIC VARS  //
	public float uniformScale = 1.0f;
	public Vector2 notUniformScale = Vector2.one;


	/////////////
	//  PUBLIC  //
	/////////////
	public RatioScaleData GetInterpolated(RatioScaleData d1, RatioScaleData d2, float factor)
	{
		RatioScaleData newData = new RatioScaleData
		{
			uniformScale = Mathf.Lerp(d1.uniformScale, d2.uniformScale, factor),
			notUniformScale = Vector2.Lerp(d1.notUniformScale, d2.notUniformScale, factor)
		};
		return newData;
	}
}
