/*
 * Offsets a RectTransform's anchored position from where it started, blending a zero offset toward
 * the squared or panoramic offset.
 */
using UnityEngine;

public class RatioPosition : RatioDependent<RatioPositionData>
{
    Vector3 startPosition;

    RectTransform rectTransform;

    protected override void Initialize()
    {
        rectTransform = GetComponent<RectTransform>();

        startPosition = rectTransform.anchoredPosition;

        base.Initialize();
    }


    protected override RatioPositionData GetDefaultData()
    {
        return new RatioPositionData()
        {
            positionOffset = Vector3.zero,
        };
    }

    protected override void RefreshVisuals()
    {
        var data = GetInterpolatedData();
        // The z of the Vector3 sum is dropped when assigned to the 2D anchored position.
        rectTransform.anchoredPosition = startPosition + data.positionOffset;
    }
}
