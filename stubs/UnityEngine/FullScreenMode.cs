// Stand-in for UnityEngine's FullScreenMode (Unity engine core), written for this project's scripts.
namespace UnityEngine
{
    public enum FullScreenMode
    {
        ExclusiveFullScreen = 0,
        FullScreenWindow = 1,
        MaximizedWindow = 2,
        Windowed = 3,
    }
}
