// Stand-in for UnityEngine's QualitySettings (Unity engine core), written for this project's scripts.
namespace UnityEngine
{
    public static class QualitySettings
    {
        public static int antiAliasing { get; set; }
        public static int vSyncCount { get; set; } = 1;

        internal static void Reset()
        {
            antiAliasing = 0;
            vSyncCount = 1;
        }
    }
}
