// Stand-in for UnityEngine's Screen (Unity engine core), written for this project's scripts: a 1920x1080 display.
namespace UnityEngine
{
    public static class Screen
    {
        private static readonly Resolution Desktop = new Resolution { width = 1920, height = 1080, refreshRate = 60 };
        private static Resolution[] _resolutions;

        public static int width { get; private set; }
        public static int height { get; private set; }
        public static FullScreenMode fullScreenMode { get; set; }

        // The display's resolution.
        public static Resolution currentResolution { get; set; } // stand-in only: the setter

        // The display's modes, smallest first.
        public static Resolution[] resolutions
        {
            get { return (Resolution[])_resolutions.Clone(); }
            set { _resolutions = (Resolution[])value.Clone(); } // stand-in only: the setter
        }

        static Screen()
        {
            Reset();
        }

        /// <summary>
        /// This stub applies the new size and mode at once and checks no values, while Unity makes
        /// a resolution switch only when the current frame is finished.
        /// </summary>
        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreenMode = fullscreenMode;
        }

        internal static void Reset()
        {
            width = Desktop.width;
            height = Desktop.height;
            fullScreenMode = FullScreenMode.FullScreenWindow;
            currentResolution = Desktop;
            int[,] sizes = { { 800, 600 }, { 1024, 768 }, { 1280, 720 }, { 1280, 1024 }, { 1366, 768 }, { 1600, 900 }, { 1680, 1050 }, { 1920, 1080 } };
            _resolutions = new Resolution[sizes.GetLength(0)];
            for (int i = 0; i < _resolutions.Length; i++)
            {
                _resolutions[i] = new Resolution { width = sizes[i, 0], height = sizes[i, 1], refreshRate = 60 };
            }
        }
    }
}
