// Stand-in for UnityEngine's Application (Unity engine core), written for this project's scripts.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        private static string _persistentDataPath;
        private static string _streamingAssetsPath;

        public static event LogCallback logMessageReceived;

        public static bool isPlaying
        {
            // Always true here; in Unity it is false in the Editor outside Play mode.
            get { return true; }
        }

        // The player platform of the system this runs on.
        public static RuntimePlatform platform
        {
            get
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    return RuntimePlatform.WindowsPlayer;
                }
                if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                {
                    return RuntimePlatform.OSXPlayer;
                }
                // Any system but Windows or macOS counts as Linux, and editor platforms are never
                // given.
                return RuntimePlatform.LinuxPlayer;
            }
        }

        // Default: a folder of this process under the system temp folder, made on first use.
        public static string persistentDataPath
        {
            get
            {
                if (_persistentDataPath == null)
                {
                    _persistentDataPath = Path.Combine(Path.GetTempPath(), "UnityStandIn", Environment.ProcessId.ToString(), "persistentData");
                    Directory.CreateDirectory(_persistentDataPath);
                }
                return _persistentDataPath;
            }
            set { _persistentDataPath = value; } // stand-in only: the setter
        }

        // Default: StreamingAssets beside the program.
        public static string streamingAssetsPath
        {
            get { return _streamingAssetsPath ?? Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
            set { _streamingAssetsPath = value; } // stand-in only: the setter
        }

        public static int targetFrameRate { get; set; } = -1;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback handlers = logMessageReceived;
            if (handlers == null)
            {
                return;
            }
            try
            {
                handlers(condition, stackTrace, type);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Exception in a logMessageReceived handler: " + e);
            }
        }

        /// <summary>
        /// Stub-only: returns both paths and targetFrameRate to their defaults and keeps
        /// logMessageReceived handlers.
        /// </summary>
        internal static void Reset()
        {
            _persistentDataPath = null;
            _streamingAssetsPath = null;
            targetFrameRate = -1;
        }
    }
}
