// Stand-in for UnityEngine's Texture and FilterMode (Unity rendering), written for this project's scripts.
namespace UnityEngine
{
    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }
}
