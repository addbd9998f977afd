// Stand-in for UnityEngine.ProBuilder's ProBuilderMesh (ProBuilder), written for this project's scripts.
using System.Collections.Generic;

namespace UnityEngine.ProBuilder
{
    // Holds its own positions, faces and UVs, and writes them to the MeshFilter's mesh on ToMesh and Refresh.
    [RequireComponent(typeof(MeshFilter))]
    [RequireComponent(typeof(MeshRenderer))]
    public class ProBuilderMesh : MonoBehaviour
    {
        private List<Vector3> _positions = new List<Vector3>();
        private List<Face> _faces = new List<Face>();
        private List<Vector4> _uvs = new List<Vector4>();

        public IList<Face> faces
        {
            get { return _faces.AsReadOnly(); }
        }

        // A new object holding a ProBuilderMesh of these positions and faces, already written to its mesh.
        public static ProBuilderMesh Create(IEnumerable<Vector3> positions, IEnumerable<Face> faces)
        {
            GameObject go = new GameObject("ProBuilder Mesh");
            ProBuilderMesh pbm = go.AddComponent<ProBuilderMesh>();
            pbm._positions = new List<Vector3>(positions);
            pbm._faces = new List<Face>(faces);
            pbm.ToMesh();
            pbm.Refresh();
            return pbm;
        }

        // Channel 0 only (the texture UVs); other channels read empty.
        public void GetUVs(int channel, List<Vector4> uvs)
        {
            uvs.Clear();
            if (channel == 0)
            {
                uvs.AddRange(_uvs);
            }
        }

        public void SetUVs(int channel, List<Vector4> uvs)
        {
            if (channel == 0)
            {
                _uvs = new List<Vector4>(uvs);
            }
        }

        // Writes positions and triangles (and the UVs held) to the mesh.
        public void ToMesh()
        {
            MeshFilter filter = GetComponent<MeshFilter>();
            if (filter.sharedMesh == null)
            {
                filter.sharedMesh = new Mesh();
                filter.sharedMesh.name = "pb_Mesh" + GetInstanceID();
            }
            Mesh mesh = filter.sharedMesh;
            List<int> triangles = new List<int>();
            foreach (Face face in _faces)
            {
                triangles.AddRange(face.indexes);
            }
            mesh.vertices = _positions.ToArray();
            mesh.triangles = triangles.ToArray();
            WriteUVs(mesh);
        }

        // Projects new UVs for faces without manual UVs, then writes the UVs, normals and bounds to the mesh.
        public void Refresh()
        {
            while (_uvs.Count < _positions.Count)
            {
                _uvs.Add(default(Vector4));
            }
            foreach (Face face in _faces)
            {
                if (!face.manualUV)
                {
                    Project(face);
                }
            }
            Mesh mesh = GetComponent<MeshFilter>().sharedMesh;
            if (mesh == null)
            {
                return;
            }
            WriteUVs(mesh);
            mesh.RecalculateNormals();
            mesh.RecalculateBounds();
        }

        // Planar projection along the face's main axis.
        private void Project(Face face)
        {
            if (face.indexes.Count < 3)
            {
                return;
            }
            Vector3 a = _positions[face.indexes[0]];
            Vector3 normal = Vector3.Cross(_positions[face.indexes[1]] - a, _positions[face.indexes[2]] - a);
            float nx = Mathf.Abs(normal.x);
            float ny = Mathf.Abs(normal.y);
            float nz = Mathf.Abs(normal.z);
            foreach (int i in face.indexes)
            {
                Vector3 p = _positions[i];
                if (nx >= ny && nx >= nz)
                {
                    _uvs[i] = new Vector4(p.z, p.y, 0f, 0f);
                }
                else if (ny >= nz)
                {
                    _uvs[i] = new Vector4(p.x, p.z, 0f, 0f);
                }
                else
                {
                    _uvs[i] = new Vector4(p.x, p.y, 0f, 0f);
                }
            }
        }

        private void WriteUVs(Mesh mesh)
        {
            if (_uvs.Count == _positions.Count)
            {
                mesh.SetUVs(0, _uvs);
            }
        }
    }
}
