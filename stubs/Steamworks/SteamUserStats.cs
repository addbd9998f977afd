// Stand-in for Facepunch.Steamworks' SteamUserStats class (Steamworks), written for this project's scripts.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    /// <summary>
    /// The signed-in user's stats, in memory: the achievement states by identifier. They can be
    /// read and changed once the stats were received.
    /// </summary>
    public static class SteamUserStats
    {
        private static readonly Dictionary<string, bool> _achievements = new Dictionary<string, bool>();

        static SteamUserStats()
        {
            UnityEngine.StandInEngine.Cleared += Reset;
        }

        public static event Action OnUserStatsReceived;

        internal static bool StatsReceived { get; private set; }

        /// <summary>
        /// Asks for the user's stats; OnUserStatsReceived is raised by the next RunCallbacks.
        /// False when the client is not started.
        /// </summary>
        public static bool RequestCurrentStats()
        {
            if (!SteamClient.IsValid || !SteamClient.IsLoggedOn)
            {
                return false;
            }
            SteamClient.Post(() =>
            {
                StatsReceived = true;
                OnUserStatsReceived?.Invoke();
            });
            return true;
        }

        /// <summary>
        /// Sends the changed stats; true when the stats were received.
        /// </summary>
        public static bool StoreStats()
        {
            return SteamClient.IsValid && StatsReceived;
        }

        internal static bool GetAchievement(string identifier)
        {
            return StatsReceived && identifier != null
                && _achievements.TryGetValue(identifier, out bool achieved) && achieved;
        }

        internal static bool SetAchievement(string identifier, bool achieved)
        {
            if (!SteamClient.IsValid || !StatsReceived || identifier == null)
            {
                return false;
            }
            _achievements[identifier] = achieved;
            return true;
        }

        internal static void DropSession()
        {
            StatsReceived = false;
        }

        private static void Reset()
        {
            _achievements.Clear();
            StatsReceived = false;
            OnUserStatsReceived = null;
        }
    }
}
