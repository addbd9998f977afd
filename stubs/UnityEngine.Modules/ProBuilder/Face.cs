// Stand-in for UnityEngine.ProBuilder's Face (ProBuilder), written for this project's scripts.
using System.Collections.Generic;

namespace UnityEngine.ProBuilder
{
    // Triangles (three vertex indexes each) of one face of a ProBuilderMesh.
    [System.Serializable]
    public class Face
    {
        private readonly int[] _indexes;

        public Face(IEnumerable<int> indexes)
        {
            _indexes = new List<int>(indexes).ToArray();
        }

        // With manual UVs, Refresh keeps the face's UVs instead of projecting new ones.
        public bool manualUV { get; set; }

        public IReadOnlyList<int> indexes
        {
            get { return _indexes; }
        }
    }
}
