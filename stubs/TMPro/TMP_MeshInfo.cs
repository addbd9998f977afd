// Stand-in for TextMeshPro's TMP_MeshInfo (TMPro), written for this project's scripts.
using UnityEngine;

namespace TMPro
{
    public struct TMP_MeshInfo
    {
        /// <summary>Four a visible character (bottom-left, top-left, top-right, bottom-right), in local space.</summary>
        public Vector3[] vertices;
        /// <summary>One colour a vertex; scripts write into it, then call UpdateVertexData.</summary>
        public Color32[] colors32;
    }
}
