// Stand-in for UnityEngine's UIVertex (Unity UI), written for this project's scripts.
namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
        public Vector4 uv0;
        public Vector4 uv1;
    }
}
