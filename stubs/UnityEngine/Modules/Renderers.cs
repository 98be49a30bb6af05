// Stand-in for UnityEngine.Renderer, MeshRenderer and SpriteRenderer: they keep materials (one from the start, as in a scene; `material` copies the shared one on first use, as Unity does) and color, and draw nothing.

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private Material[] m_Materials = { new Material() };
        private bool m_Instanced;

        /// <summary>
        /// No setter here; Unity's sharedMaterial can also be assigned.
        /// </summary>
        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
        }

        public Material material
        {
            get { return m_Materials.Length > 0 ? materials[0] : null; }
        }

        public Material[] materials
        {
            get
            {
                if (!m_Instanced)
                {
                    for (int i = 0; i < m_Materials.Length; i++)
                        if (m_Materials[i] != null)
                            m_Materials[i] = new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
                    m_Instanced = true;
                }
                return (Material[])m_Materials.Clone();
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] private Color m_Color = Color.white;

        public Color color { get { return m_Color; } set { m_Color = value; } }
    }
}
