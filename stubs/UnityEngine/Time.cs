// Stand-in for UnityEngine's Time (Unity engine core), written for this project's scripts: the clock advances one StandInEngine.Frame at a time.
namespace UnityEngine
{
    public static class Time
    {
        private const float DefaultDelta = 1f / 60f;
        private static double _time;

        public static float deltaTime { get; private set; } = DefaultDelta;
        public static int frameCount { get; private set; }

        // Scaled time at the start of this frame.
        public static float time
        {
            get { return (float)_time; }
        }

        public static double timeAsDouble
        {
            get { return _time; }
        }

        internal static void BeginFrame(float delta)
        {
            frameCount++;
            deltaTime = delta;
            _time += deltaTime;
        }

        internal static void Reset()
        {
            _time = 0;
            frameCount = 0;
            deltaTime = DefaultDelta;
        }
    }
}
