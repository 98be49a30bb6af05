/*
 * Holds one spacing value that can be interpolated, and makes a new instance by lerping between
 * two inputs by factor.
 */
using UnityEngine;

[System.Serializable]
public class RatioSpacingData : RatioInterpolable<RatioSpacingData>
{
	//  PUBLIC VARS  //
	public float uniformSpacing;


	public RatioSpacingData GetInterpolated(RatioSpacingData d1, RatioSpacingData d2, float factor)
	{
		RatioSpacingData newData = new RatioSpacingData
		{
			uniformSpacing = Mathf.Lerp(d1.uniformSpacing, d2.uniformSpacing, factor)
		};
		return newData;
	}
}
