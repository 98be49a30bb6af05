// Stand-in for UnityEngine.Camera and Light: they keep the settings the game sets and reads (projection, clip planes, target texture, background; intensity) and render nothing.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        [SerializeField] private Color m_BackGroundColor = new Color(49f / 255f, 77f / 255f, 121f / 255f, 5f / 255f);
        [SerializeField] private float m_FieldOfView = 60f;
        [SerializeField] private float m_OrthographicSize = 5f;
        [SerializeField] private float m_NearClipPlane = 0.3f;
        [SerializeField] private float m_FarClipPlane = 1000f;
        [SerializeField] private float m_Depth;
        [SerializeField, HideInInspector] private RenderTexture m_TargetTexture;

        public Color backgroundColor { get { return m_BackGroundColor; } set { m_BackGroundColor = value; } }
        public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
        public float nearClipPlane { get { return m_NearClipPlane; } set { m_NearClipPlane = value; } }
        public float farClipPlane { get { return m_FarClipPlane; } set { m_FarClipPlane = value; } }
        public float depth { get { return m_Depth; } set { m_Depth = value; } }
        public RenderTexture targetTexture { get { return m_TargetTexture; } set { m_TargetTexture = value; } }

        // Unity: that of the target texture, else that of the screen.
        public float aspect
        {
            // Read-only here; Unity's aspect can also be set, and the set value holds until
            // ResetAspect.
            get
            {
                if (m_TargetTexture != null && m_TargetTexture.height > 0)
                    return (float)m_TargetTexture.width / m_TargetTexture.height;
                return (float)Screen.width / Screen.height;
            }
        }
    }

    public sealed class Light : Behaviour
    {
        [SerializeField] private float m_Intensity = 1f;

        public float intensity { get { return m_Intensity; } set { m_Intensity = value; } }
    }
}
