// Stand-in for TextMeshPro's TMP_VertexDataUpdateFlags (TMPro), written for this project's scripts.
using System;

namespace TMPro
{
    [Flags]
    public enum TMP_VertexDataUpdateFlags
    {
        None = 0,
        Vertices = 1,
        Uv0 = 2,
        Uv2 = 4,
        Uv4 = 8,
        Colors32 = 16,
        All = 255
    }
}
