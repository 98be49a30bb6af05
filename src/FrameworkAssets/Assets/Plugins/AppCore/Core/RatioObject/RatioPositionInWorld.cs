/*
 * Shifts the object's local position from its starting point by an offset blended from zero toward
 * the squared or panoramic offset by screen ratio.
 */
using UnityEngine;

public class RatioPositionInWorld : RatioDependent<RatioPositionInWorldData>
{
    Vector3 startPosition;

    protected override void Initialize()
    {
        // Read before base.Initialize, which computes the blend.
        startPosition = transform.localPosition;

        base.Initialize();
    }


    protected override RatioPositionInWorldData GetDefaultData()
    {
        return new RatioPositionInWorldData()
        {
            positionOffset = Vector3.zero,
        };
    }

    protected override void RefreshVisuals()
    {
        var data = GetInterpolatedData();
        transform.localPosition = startPosition + data.positionOffset;
    }
}
