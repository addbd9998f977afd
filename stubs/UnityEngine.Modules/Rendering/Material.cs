// Stand-in for UnityEngine's Material (Unity rendering), written for this project's scripts: it keeps every property set on it.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Vector4> _vectors = new Dictionary<string, Vector4>();
        private readonly Dictionary<string, Vector4[]> _vectorArrays = new Dictionary<string, Vector4[]>();
        private readonly Dictionary<string, Matrix4x4> _matrices = new Dictionary<string, Matrix4x4>();
        private readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();
        private readonly HashSet<string> _keywords = new HashSet<string>();
        private readonly Dictionary<string, string> _tags = new Dictionary<string, string>();

        public Material(Shader shader)
        {
            if (shader == null)
            {
                throw new ArgumentNullException(nameof(shader));
            }
            this.shader = shader;
            name = shader.name;
        }

        public Shader shader { get; set; }

        // -1 draws in the shader's own queue.
        public int renderQueue { get; set; } = -1;

        public void SetOverrideTag(string tag, string val)
        {
            _tags[tag] = val;
        }

        public string GetTag(string tag, bool searchFallbacks)
        {
            // searchFallbacks is ignored and only tags set with SetOverrideTag are found; Unity's
            // GetTag also reads the tags of the shader itself, which this stub never does, so a
            // tag the shader declares reads as an empty string here.
            return _tags.TryGetValue(tag, out string val) ? val : "";
        }

        public void SetFloat(string name, float value)
        {
            _floats[name] = value;
        }

        public float GetFloat(string name)
        {
            return _floats.TryGetValue(name, out float value) ? value : 0f;
        }

        public void SetVector(string name, Vector4 value)
        {
            _vectors[name] = value;
        }

        public void SetColor(string name, Color value)
        {
            _vectors[name] = new Vector4(value.r, value.g, value.b, value.a);
        }

        public Color GetColor(string name)
        {
            Vector4 v = _vectors.TryGetValue(name, out Vector4 value) ? value : default(Vector4);
            return new Color(v.x, v.y, v.z, v.w);
        }

        public void SetVectorArray(string name, Vector4[] values)
        {
            _vectorArrays[name] = values == null ? null : (Vector4[])values.Clone();
        }

        public Vector4[] GetVectorArray(string name)
        {
            return _vectorArrays.TryGetValue(name, out Vector4[] values) && values != null ? (Vector4[])values.Clone() : null;
        }

        public void SetMatrix(string name, Matrix4x4 value)
        {
            _matrices[name] = value;
        }

        public Matrix4x4 GetMatrix(string name)
        {
            return _matrices.TryGetValue(name, out Matrix4x4 value) ? value : default(Matrix4x4);
        }

        public void SetTexture(string name, Texture value)
        {
            _textures[name] = value;
        }

        public Texture GetTexture(string name)
        {
            return _textures.TryGetValue(name, out Texture value) ? value : null;
        }

        public bool IsKeywordEnabled(string keyword)
        {
            return _keywords.Contains(keyword);
        }

        public void SetKeyword(LocalKeyword keyword, bool value)
        {
            if (value)
            {
                _keywords.Add(keyword.name);
            }
            else
            {
                _keywords.Remove(keyword.name);
            }
        }
    }
}
