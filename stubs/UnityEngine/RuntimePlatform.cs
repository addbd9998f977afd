// Stand-in for UnityEngine's RuntimePlatform (Unity engine core), written for this project's scripts.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        LinuxPlayer = 13,
    }
}
