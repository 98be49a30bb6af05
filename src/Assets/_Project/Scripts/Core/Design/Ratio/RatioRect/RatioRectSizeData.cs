/*
 * Holds a serializable rect size and makes a new instance that blends two sizes linearly by
 * factor.
 */
using UnityEngine;

[System.Serializable]
public class RatioRectSizeData : RatioInterpolable<RatioRectSizeData>
{
	public Vector2 size;

	public RatioRectSizeData GetInterpolated(RatioRectSizeData d1, RatioRectSizeData d2, float factor)
	{
		RatioRectSizeData newData = new RatioRectSizeData
		{
			size = Vector3.Lerp(d1.size, d2.size, factor)
		};
		return newData;
	}
}
