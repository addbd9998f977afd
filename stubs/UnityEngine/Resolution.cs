// Stand-in for UnityEngine's Resolution (Unity engine core), written for this project's scripts.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
    }
}
