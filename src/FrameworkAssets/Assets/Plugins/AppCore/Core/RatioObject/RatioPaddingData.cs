/*
 * Padding values in pixels that blend field by field between two settings.
 */
using System;
using UnityEngine;

[Serializable]
public class RatioPaddingData : RatioInterpolable<RatioPaddingData>
{
    public int left;
    public int right;
    public int top;
    public int bottom;

    public RatioPaddingData GetInterpolated(RatioPaddingData d1, RatioPaddingData d2, float factor)
    {
        var interpolatedData = new RatioPaddingData()
        {
            left = (int)Mathf.Lerp(d1.left, d2.left, factor),
            right = (int)Mathf.Lerp(d1.right, d2.right, factor),
            top = (int)Mathf.Lerp(d1.top, d2.top, factor),
            bottom = (int)Mathf.Lerp(d1.bottom, d2.bottom, factor),
        };

        return interpolatedData;
    }
}
