// Stand-in for Unity's art assets (Texture, Texture2D, RenderTexture, Sprite, Material, Font): they keep the sizes and shader properties the game sets and reads, and hold no pixels.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        [SerializeField] private int m_Width;
        [SerializeField] private int m_Height;

        protected Texture() { }

        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// There is no public constructor here, unlike Unity, where new Texture2D(width, height)
        /// creates a texture.
        /// </summary>
        private Texture2D() { }
    }

    public class RenderTexture : Texture
    {
        [SerializeField] private int m_Depth;

        private RenderTexture() { }

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            m_Depth = depth;
        }
    }

    public sealed class Sprite : Object
    {
        [SerializeField] private Rect m_Rect;

        private Sprite() { }

        public Rect rect => m_Rect;
    }

    public class Material : Object
    {
        [Serializable]
        private class Property
        {
            public string name;
            public Color color;
            public float value;
        }

        [SerializeField] private List<Property> m_Properties = new List<Property>();

        internal Material() { }

        public Material(Material source)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            name = source.name;
            foreach (var p in source.m_Properties)
                m_Properties.Add(new Property { name = p.name, color = p.color, value = p.value });
        }

        public void SetColor(string name, Color value) { Find(name, true).color = value; }
        public Color GetColor(string name) { return Find(name, false)?.color ?? default(Color); }
        public void SetFloat(string name, float value) { Find(name, true).value = value; }

        private Property Find(string name, bool create)
        {
            var p = m_Properties.Find(x => x.name == name);
            if (p == null && create)
                m_Properties.Add(p = new Property { name = name });
            return p;
        }
    }

    public sealed class Font : Object
    {
        private Font() { }
    }
}
