// Stand-in for UnityEngine's Rect (Unity engine core), written for this project's scripts.
using System;

namespace UnityEngine
{
    public struct Rect : IEquatable<Rect>
    {
        private float m_X;
        private float m_Y;
        private float m_Width;
        private float m_Height;

        public Rect(float x, float y, float width, float height)
        {
            m_X = x;
            m_Y = y;
            m_Width = width;
            m_Height = height;
        }

        public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y) { }

        public float width { get { return m_Width; } }
        public float height { get { return m_Height; } }

        // Setting a min edge keeps the opposite (max) edge where it is; setting a max edge keeps the min edge.
        public float xMin { get { return m_X; } set { float oldMax = xMax; m_X = value; m_Width = oldMax - m_X; } }
        public float yMin { get { return m_Y; } set { float oldMax = yMax; m_Y = value; m_Height = oldMax - m_Y; } }
        public float xMax { get { return m_X + m_Width; } set { m_Width = value - m_X; } }
        public float yMax { get { return m_Y + m_Height; } set { m_Height = value - m_Y; } }

        public Vector2 size { get { return new Vector2(m_Width, m_Height); } }
        public Vector2 min { get { return new Vector2(xMin, yMin); } }

        public bool Equals(Rect o)
        {
            return m_X.Equals(o.m_X) && m_Y.Equals(o.m_Y) && m_Width.Equals(o.m_Width) && m_Height.Equals(o.m_Height);
        }

        public override bool Equals(object other) { return other is Rect r && Equals(r); }
        public override int GetHashCode() { return HashCode.Combine(m_X, m_Y, m_Width, m_Height); }
    }
}
