/*
 * Blends a HorizontalLayoutGroup's padding by screen ratio, using the padding found on the layout
 * group as the default.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(HorizontalLayoutGroup))]
public class RatioPadding : RatioDependent<RatioPaddingData>
{
    HorizontalLayoutGroup horLayoutGroup;

    RatioPaddingData startPadding;

    protected override void Initialize()
    {
        horLayoutGroup = GetComponent<HorizontalLayoutGroup>();

        // Captured before base.Initialize because the base calls GetDefaultData, which copies
        // these values.
        this.startPadding = new RatioPaddingData()
        {
            left = horLayoutGroup.padding.left,
            top = horLayoutGroup.padding.top,
            right = horLayoutGroup.padding.right,
            bottom = horLayoutGroup.padding.bottom,
        };
        base.Initialize();
    }

    protected override RatioPaddingData GetDefaultData()
    {
        return new RatioPaddingData()
        {
            left = startPadding.left,
            top = startPadding.top,
            right = startPadding.right,
            bottom = startPadding.bottom,
        };
    }

    protected override void RefreshVisuals()
    {
        var data = GetInterpolatedData();
        // RectOffset takes left, right, top, bottom in that order, unlike the field order used
        // above.
        horLayoutGroup.padding = new RectOffset(data.left, data.right, data.top, data.bottom);
    }
}
