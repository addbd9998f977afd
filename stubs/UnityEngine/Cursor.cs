// Stand-in for UnityEngine's Cursor and CursorLockMode (Unity engine core), written for this project's scripts.
namespace UnityEngine
{
    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; } = CursorLockMode.None;

        internal static void Reset()
        {
            visible = true;
            lockState = CursorLockMode.None;
        }
    }

    public enum CursorLockMode
    {
        None = 0,
        Locked = 1,
    }
}
