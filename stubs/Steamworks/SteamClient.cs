// Stand-in for Facepunch.Steamworks' SteamClient class (Steamworks), written for this project's scripts.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    /// <summary>
    /// The Steam client, in memory: Init starts it with a signed-in user. It checks no ownership
    /// and sells nothing. Callbacks wait until RunCallbacks.
    /// </summary>
    public static class SteamClient
    {
        private static readonly Queue<Action> _pending = new Queue<Action>();

        static SteamClient()
        {
            UnityEngine.StandInEngine.Cleared += Reset;
        }

        public static bool IsValid { get; private set; }

        public static bool IsLoggedOn { get; private set; }

        /// <summary>
        /// Starts the client for the app (appid is not kept). Throws when it is already started.
        /// asyncCallbacks is not used: callbacks are delivered by RunCallbacks.
        /// </summary>
        public static void Init(uint appid, bool asyncCallbacks = true)
        {
            if (IsValid)
            {
                throw new Exception("Calling SteamClient.Init but is already initialized");
            }
            IsValid = true;
            IsLoggedOn = true;
        }

        /// <summary>
        /// Delivers the callbacks queued so far.
        /// </summary>
        public static void RunCallbacks()
        {
            int count = _pending.Count;
            for (int i = 0; i < count && IsValid; i++)
            {
                _pending.Dequeue()();
            }
        }

        /// <summary>
        /// Stops the client; the pending callbacks and the received stats are dropped.
        /// </summary>
        public static void Shutdown()
        {
            IsValid = false;
            IsLoggedOn = false;
            _pending.Clear();
            SteamUserStats.DropSession();
        }

        internal static void Post(Action callback)
        {
            _pending.Enqueue(callback);
        }

        private static void Reset()
        {
            IsValid = false;
            IsLoggedOn = false;
            _pending.Clear();
        }
    }
}
