// Stand-in for UnityEngine's FullScreenMode (Unity engine core), written for this project's scripts.
namespace UnityEngine
{
    public enum FullScreenMode
    {
        FullScreenWindow = 1,
        Windowed = 3,
    }
}
