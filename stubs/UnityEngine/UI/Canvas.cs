// Stand-in for Unity's canvas components: Canvas (scale factor), CanvasGroup (alpha, interactable, blocksRaycasts), CanvasScaler, and GraphicRaycaster, which lists the graphics under a screen point, front-most first.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        [SerializeField] private float m_ScaleFactor = 1f;

        public float scaleFactor { get { return m_ScaleFactor; } set { m_ScaleFactor = value; } }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, where it forces every canvas to update its
        /// content.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] private float m_Alpha = 1f;
        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private bool m_BlocksRaycasts = true;

        public float alpha { get { return m_Alpha; } set { m_Alpha = value; } }
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public bool blocksRaycasts { get { return m_BlocksRaycasts; } set { m_BlocksRaycasts = value; } }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : UIBehaviour
    {
    }

    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : UIBehaviour
    {
        public virtual void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            for (Transform t = transform.parent; t != null; t = t.parent)
                if (BlocksRaycasts(t))
                    return;
            var hits = new List<Graphic>();
            Collect(transform, eventData.position, hits);
            // Each result carries only its gameObject here; Unity also fills module, distance,
            // depth, screen position and sorting fields.
            for (int i = hits.Count - 1; i >= 0; i--)
                resultAppendList.Add(new RaycastResult { gameObject = hits[i].gameObject });
        }

        private static bool BlocksRaycasts(Transform t)
        {
            foreach (var group in t.GetComponents<CanvasGroup>())
                if (group.enabled && !group.blocksRaycasts)
                    return true;
            return false;
        }

        // In drawing order: parents before children, siblings in order.
        private static void Collect(Transform t, Vector2 point, List<Graphic> hits)
        {
            if (!t.gameObject.activeInHierarchy || BlocksRaycasts(t))
                return;
            foreach (var g in t.GetComponents<Graphic>())
                if (g.isActiveAndEnabled && g.raycastTarget && Contains(g.rectTransform, point))
                    hits.Add(g);
            for (int i = 0; i < t.childCount; i++)
                Collect(t.GetChild(i), point, hits);
        }

        private static bool Contains(RectTransform rt, Vector2 point)
        {
            if (rt == null)
                return false;
            var corners = new Vector3[4];
            rt.GetWorldCorners(corners);
            return point.x >= corners[0].x && point.x <= corners[2].x && point.y >= corners[0].y && point.y <= corners[2].y;
        }
    }
}
