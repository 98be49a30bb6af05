// Stand-in for Supyrb's AdaptingEventSystemDragThreshold: the drag threshold in pixels scaled to the screen dpi (8 at 100 dpi).
using UnityEngine;

namespace Supyrb
{
    public static class AdaptingEventSystemDragThreshold
    {
        private const float ReferenceDpi = 100f;
        private const float ReferencePixelDrag = 8f;

        public static float GetThreshold() { return Screen.dpi / ReferenceDpi * ReferencePixelDrag; }
    }
}
