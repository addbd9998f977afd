// Stand-in for UnityEngine's RuntimePlatform (Unity engine core), written for this project's scripts.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        PS4 = 25,
        tvOS = 31,
        Switch = 32,
        GameCoreXboxOne = 37,
    }
}
