// Stand-in for UnityEngine's MaterialPropertyBlock (Unity rendering), written for this project's scripts.
using System.Collections.Generic;

namespace UnityEngine
{
    public class MaterialPropertyBlock
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        // The renderer keeps a copy of the values it was given.
        internal Dictionary<string, object> values
        {
            get { return _values; }
        }

        public void SetFloat(string name, float value)
        {
            _values[name] = value;
        }

        public float GetFloat(string name)
        {
            return _values.TryGetValue(name, out object value) && value is float f ? f : 0f;
        }

        public void SetColor(string name, Color value)
        {
            _values[name] = new Vector4(value.r, value.g, value.b, value.a);
        }

        public Color GetColor(string name)
        {
            Vector4 v = _values.TryGetValue(name, out object value) && value is Vector4 vector ? vector : default(Vector4);
            return new Color(v.x, v.y, v.z, v.w);
        }
    }
}
