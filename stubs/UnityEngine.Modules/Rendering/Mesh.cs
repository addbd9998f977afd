// Stand-in for UnityEngine's Mesh and MeshFilter (Unity rendering), written for this project's scripts.
using System.Collections.Generic;

namespace UnityEngine
{
    // Holds its data as given; nothing is uploaded anywhere.
    public class Mesh : Object
    {
        private Vector3[] _vertices = new Vector3[0];
        private Vector3[] _normals = new Vector3[0];
        private int[] _triangles = new int[0];
        private readonly Vector4[][] _uvs = new Vector4[8][];
        private bool _readable = true;

        // The filter this mesh is the own copy of (MeshFilter.mesh), if any.
        internal MeshFilter owner;

        public Vector3[] vertices
        {
            get { return _readable ? (Vector3[])_vertices.Clone() : new Vector3[0]; }
            set { _vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }

        public int[] triangles
        {
            get { return _readable ? (int[])_triangles.Clone() : new int[0]; }
            // No check here that the indexes fall inside the vertices; Unity rejects such
            // triangles with an error, while this stub stores them and RecalculateNormals then
            // throws IndexOutOfRangeException on the first bad index.
            set { _triangles = value == null ? new int[0] : (int[])value.Clone(); }
        }

        // Channel 0 of the UVs, as 2D coordinates.
        public Vector2[] uv
        {
            get
            {
                Vector4[] uvs = _readable && _uvs[0] != null ? _uvs[0] : new Vector4[0];
                Vector2[] result = new Vector2[uvs.Length];
                for (int i = 0; i < uvs.Length; i++)
                {
                    result[i] = new Vector2(uvs[i].x, uvs[i].y);
                }
                return result;
            }
            set
            {
                if (value == null)
                {
                    _uvs[0] = null;
                    return;
                }
                // As in SetUVs, the length is not checked against the vertex count here, unlike
                // Unity, which refuses UVs of another length.
                _uvs[0] = new Vector4[value.Length];
                for (int i = 0; i < value.Length; i++)
                {
                    _uvs[0][i] = new Vector4(value[i].x, value[i].y, 0f, 0f);
                }
            }
        }

        public Bounds bounds { get; set; }

        public void GetUVs(int channel, List<Vector4> uvs)
        {
            uvs.Clear();
            if (_readable && _uvs[channel] != null)
            {
                uvs.AddRange(_uvs[channel]);
            }
        }

        public void SetUVs(int channel, List<Vector4> uvs)
        {
            // Any length is stored; Unity refuses UVs whose count differs from the vertex count
            // and logs an error.
            _uvs[channel] = uvs == null ? null : uvs.ToArray();
        }

        // Each vertex gets the normalised sum of the normals of the triangles that use it.
        public void RecalculateNormals()
        {
            Vector3[] normals = new Vector3[_vertices.Length];
            for (int t = 0; t + 2 < _triangles.Length; t += 3)
            {
                int a = _triangles[t];
                int b = _triangles[t + 1];
                int c = _triangles[t + 2];
                Vector3 n = Vector3.Cross(_vertices[b] - _vertices[a], _vertices[c] - _vertices[a]);
                normals[a] += n;
                normals[b] += n;
                normals[c] += n;
            }
            for (int i = 0; i < normals.Length; i++)
            {
                normals[i] = normals[i].normalized;
            }
            _normals = normals;
        }

        public void RecalculateBounds()
        {
            if (_vertices.Length == 0)
            {
                bounds = new Bounds { center = Vector3.zero, extents = Vector3.zero };
                return;
            }
            Vector3 min = _vertices[0];
            Vector3 max = _vertices[0];
            foreach (Vector3 v in _vertices)
            {
                min = Vector3.Min(min, v);
                max = Vector3.Max(max, v);
            }
            bounds = new Bounds { center = (min + max) * 0.5f, extents = (max - min) * 0.5f };
        }

        // Reordering for the GPU changes nothing the scripts can see.
        public void Optimize()
        {
        }

        public void MarkModified()
        {
        }

        // After markNoLongerReadable the data can no longer be read back.
        public void UploadMeshData(bool markNoLongerReadable)
        {
            if (markNoLongerReadable)
            {
                _readable = false;
            }
        }

        internal Mesh Copy()
        {
            Mesh copy = new Mesh();
            copy._vertices = (Vector3[])_vertices.Clone();
            copy._normals = (Vector3[])_normals.Clone();
            copy._triangles = (int[])_triangles.Clone();
            for (int i = 0; i < _uvs.Length; i++)
            {
                copy._uvs[i] = _uvs[i] == null ? null : (Vector4[])_uvs[i].Clone();
            }
            copy.bounds = bounds;
            copy._readable = _readable;
            return copy;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        // The filter's own copy of its mesh, made on first read; a new empty mesh when it has none.
        public Mesh mesh
        {
            get
            {
                if (sharedMesh == null)
                {
                    mesh = new Mesh();
                }
                else if (sharedMesh.owner != this)
                {
                    Mesh copy = sharedMesh.Copy();
                    copy.name = sharedMesh.name + " Instance";
                    copy.owner = this;
                    sharedMesh = copy;
                }
                return sharedMesh;
            }
            set
            {
                sharedMesh = value;
                if (value != null)
                {
                    value.owner = this;
                }
            }
        }
    }
}
