/*
 * Holds one position offset. GetInterpolated builds a new instance whose positionOffset is
 * Vector3.Lerp between d1 and d2 at factor, with factor clamped to 0..1.
 */
using System;
using UnityEngine;

[Serializable]
public class RatioPositionInWorldData : RatioInterpolable<RatioPositionInWorldData>
{
    public Vector3 positionOffset;

    public RatioPositionInWorldData GetInterpolated(RatioPositionInWorldData d1, RatioPositionInWorldData d2, float factor)
    {
        var interpolatedData = new RatioPositionInWorldData()
        {
            positionOffset = Vector3.Lerp(d1.positionOffset, d2.positionOffset, factor),
        };

        return interpolatedData;
    }
}
