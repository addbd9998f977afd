// Stand-in for UnityEngine's Space (Unity engine core), written for the stand-ins' use (PlayMaker's transform actions).
namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1,
    }
}
