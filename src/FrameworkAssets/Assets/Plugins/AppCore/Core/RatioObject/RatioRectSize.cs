/*
 * Sets a RectTransform's size by blending its starting size toward the squared or panoramic size;
 * unlike the position variants, the data holds absolute sizes, not offsets.
 */
using UnityEngine;

public class RatioRectSize : RatioDependent<RatioRectSizeData>
{
    Vector2 startRectSize;
    RectTransform rectTransform;

    protected override void Initialize()
    {
        rectTransform = GetComponent<RectTransform>();

        startRectSize = rectTransform.sizeDelta;

        base.Initialize();
    }

    protected override RatioRectSizeData GetDefaultData()
    {
        return new RatioRectSizeData()
        {
            size = startRectSize,
        };
    }

    protected override void RefreshVisuals()
    {
        var data = GetInterpolatedData();
        rectTransform.sizeDelta = data.size;
    }
}
