/*
 * Holds one position offset. GetInterpolated returns a new instance whose offset is Vector3.Lerp
 * of the two inputs, with factor clamped to 0..1.
 */
using System;
using UnityEngine;

[Serializable]
public class RatioPositionData : RatioInterpolable<RatioPositionData>
{
    public Vector3 positionOffset;

    public RatioPositionData GetInterpolated(RatioPositionData d1, RatioPositionData d2, float factor)
    {
        var interpolatedData = new RatioPositionData()
        {
            positionOffset = Vector3.Lerp(d1.positionOffset, d2.positionOffset, factor),
        };

        return interpolatedData;
    }
}
