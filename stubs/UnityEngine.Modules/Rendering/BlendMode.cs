// Stand-in for UnityEngine.Rendering's BlendMode and RenderQueue (Unity rendering), written for this project's scripts.
namespace UnityEngine.Rendering
{
    public enum BlendMode
    {
        Zero = 0,
        One = 1,
        SrcAlpha = 5,
        OneMinusSrcAlpha = 10
    }

    public enum RenderQueue
    {
        AlphaTest = 2450,
        Transparent = 3000
    }
}
