using UnityEngine;
using UnityEngine.UI;

namespace com.dravevik.general.materials
{
    /// <summary>
    /// Helpers for editing a UI mesh while it is built.
    /// </summary>
    public static class VertexHelperExtensions
    {
        /// <summary>
        /// Writes the vector into uv1 of every vertex.
        /// </summary>
        public static void SetUV1(this VertexHelper vh, Vector4 uv1)
        {
            UIVertex vertex = new UIVertex();
            for (int i = 0; i < vh.currentVertCount; i++)
            {
                vh.PopulateUIVertex(ref vertex, i);
                vertex.uv1 = uv1;
                vh.SetUIVertex(vertex, i);
            }
        }
    }
}
