// Stand-in for UnityEngine's LogType (Unity engine core), written for this project's scripts.
namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }
}
