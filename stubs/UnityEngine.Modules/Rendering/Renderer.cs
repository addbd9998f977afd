// Stand-in for UnityEngine's Renderer and MeshRenderer (Unity rendering), written for this project's scripts.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] _materials = new Material[0];
        private Dictionary<string, object> _block = new Dictionary<string, object>();

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get { return _materials.Length > 0 ? _materials[0] : null; }
            set
            {
                if (_materials.Length == 0)
                {
                    _materials = new Material[1];
                }
                _materials[0] = value;
            }
        }

        // A copy of the array: assign it back to change the renderer.
        public Material[] sharedMaterials
        {
            get { return (Material[])_materials.Clone(); }
            set { _materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        // Fills properties with a copy of the block last set on the renderer.
        public void GetPropertyBlock(MaterialPropertyBlock properties)
        {
            properties.values.Clear();
            foreach (KeyValuePair<string, object> pair in _block)
            {
                properties.values[pair.Key] = pair.Value;
            }
        }

        // Keeps a copy of the block (null clears it).
        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            _block = properties == null ? new Dictionary<string, object>() : new Dictionary<string, object>(properties.values);
        }
    }

    public class MeshRenderer : Renderer
    {
    }
}
