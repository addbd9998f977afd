/*
 * Runs in edit mode as well. Start copies the shared mesh's vertices, triangles and UVs into
 * hidden serialized arrays, once. On later loads, Awake rebuilds a mesh from those arrays when the
 * filter has no shared mesh.
 */
using UnityEngine;

namespace com.dravevik.general.utils {
    [ExecuteInEditMode]
    public class MeshSerialiser: MonoBehaviour {
        [HideInInspector, SerializeField]
        public Vector2[] uv;
        [HideInInspector, SerializeField]
        public Vector3[] verticies;
        [HideInInspector, SerializeField]
        public int[] triangles;

        [HideInInspector, SerializeField]
        bool serialized;

        public MeshFilter meshFilter;

        void Reset() {
            OnValidate();
        }
        void OnValidate() {
            if(meshFilter == null) meshFilter = GetComponent<MeshFilter>();
        }

        void Awake() {
            // Assigning .mesh gives the filter the rebuilt mesh as its own instance.
            if(serialized && meshFilter.sharedMesh == null) meshFilter.mesh = Rebuild();
        }

        void Start() {
            // The serialized flag is saved with the component, so Start never copies again. Call
            // Serialize directly to refresh the data.
            if(serialized) return;
            Serialize();
        }

        public void Serialize(){
            // Reading .sharedMesh only reads the mesh, with no instance copy.
            Mesh mesh = meshFilter.sharedMesh;
            // With no shared mesh nothing is stored, and the flag stays false, so the next Start
            // tries again.
            if(mesh != null){
                uv = mesh.uv;
                verticies = mesh.vertices;
                triangles = mesh.triangles;
                serialized = true;
            }
        }

        public Mesh Rebuild(){
            // The initializer sets vertices before triangles, so the triangle indices refer to
            // vertices that already exist.
            var mesh = new Mesh {
                vertices = verticies,
                triangles = triangles,
                uv = uv
            };
            // Normals are not stored and are recalculated, along with bounds.
            mesh.RecalculateNormals();
            mesh.RecalculateBounds();
            return mesh;
        }
    }
}
