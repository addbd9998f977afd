// Stand-in for TextMeshPro's TMP_VertexDataUpdateFlags (TMPro), written for this project's scripts.
using System;

namespace TMPro
{
    [Flags]
    public enum TMP_VertexDataUpdateFlags
    {
        All = 255
    }
}
