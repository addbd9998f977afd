namespace com.dravevik.general.performance
{
    /// <summary>
    /// Frame counts for SwitchPerformance.StartPerformanceMode.
    /// </summary>
    public static class PerformanceMode
    {
        /// <summary>
        /// Boost while the game waits on loading, such as the character being created or reset
        /// around a scene change: one second at 60 frames per second.
        /// </summary>
        public const int WAITING = 60;
    }
}
