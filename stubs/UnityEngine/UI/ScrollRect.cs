// Stand-in for UnityEngine.UI.ScrollRect: keeps the normalized position and moves the content with it, coasts on its velocity, follows a drag, and raises onValueChanged in LateUpdate when the position changed.
using System;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] private RectTransform m_Content;
        [SerializeField] private float m_DecelerationRate = 0.135f;
        [SerializeField] private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        [SerializeField] private Vector2 m_NormalizedPosition = new Vector2(0f, 1f);

        private Vector2 m_Velocity, m_PrevPosition, m_DragStartPointer, m_DragStartPosition;
        private bool m_Dragging;

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }

        public Vector2 normalizedPosition
        {
            // The stored value is returned, while Unity's ScrollRect works it out from where the
            // content sits, so moving the content directly changes it there but not here.
            get { return m_NormalizedPosition; }
            set
            {
                Vector2 hidden = HiddenSize();
                if (m_Content != null)
                    m_Content.anchoredPosition -= new Vector2((value.x - m_NormalizedPosition.x) * hidden.x, (value.y - m_NormalizedPosition.y) * hidden.y);
                m_NormalizedPosition = value;
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return m_NormalizedPosition.x; }
            set { normalizedPosition = new Vector2(value, m_NormalizedPosition.y); }
        }

        public float verticalNormalizedPosition
        {
            get { return m_NormalizedPosition.y; }
            set { normalizedPosition = new Vector2(m_NormalizedPosition.x, value); }
        }

        // How much larger the content is than the scroll rect, per axis.
        private Vector2 HiddenSize()
        {
            var view = transform as RectTransform;
            if (m_Content == null || view == null)
                return Vector2.zero;
            return new Vector2(Mathf.Max(0f, m_Content.rect.width - view.rect.width), Mathf.Max(0f, m_Content.rect.height - view.rect.height));
        }

        protected override void OnEnable()
        {
            m_PrevPosition = m_NormalizedPosition;
        }

        protected override void OnDisable()
        {
            m_Dragging = false;
            m_Velocity = Vector2.zero;
        }

        protected virtual void LateUpdate()
        {
            float dt = Time.unscaledDeltaTime;
            // Coasting clamps at the ends, while Unity's default Elastic movement lets the content
            // overshoot and spring back.
            if (!m_Dragging && m_Velocity != Vector2.zero && dt > 0f)
            {
                Vector2 hidden = HiddenSize(), pos = m_NormalizedPosition;
                if (hidden.x > 0f)
                    pos.x = Mathf.Clamp01(pos.x - m_Velocity.x * dt / hidden.x);
                if (hidden.y > 0f)
                    pos.y = Mathf.Clamp01(pos.y - m_Velocity.y * dt / hidden.y);
                normalizedPosition = pos;
                m_Velocity *= Mathf.Pow(m_DecelerationRate, dt);
                if (Mathf.Abs(m_Velocity.x) < 1f)
                    m_Velocity.x = 0f;
                if (Mathf.Abs(m_Velocity.y) < 1f)
                    m_Velocity.y = 0f;
            }
            if (m_NormalizedPosition != m_PrevPosition)
            {
                m_PrevPosition = m_NormalizedPosition;
                m_OnValueChanged.Invoke(m_NormalizedPosition);
            }
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive())
                return;
            m_Dragging = true;
            m_Velocity = Vector2.zero;
            m_DragStartPointer = eventData.position;
            m_DragStartPosition = m_NormalizedPosition;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive())
                return;
            // A drag sets no velocity here, so the content stops on release, while Unity keeps the
            // drag's speed as inertia. The pointer delta also stays in screen pixels rather than
            // the view's local space.
            Vector2 delta = eventData.position - m_DragStartPointer, hidden = HiddenSize();
            normalizedPosition = new Vector2(hidden.x > 0f ? m_DragStartPosition.x - delta.x / hidden.x : m_NormalizedPosition.x,
                hidden.y > 0f ? m_DragStartPosition.y - delta.y / hidden.y : m_NormalizedPosition.y);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
                m_Dragging = false;
        }
    }
}
