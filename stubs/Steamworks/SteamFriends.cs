// Stand-in for Facepunch.Steamworks' SteamFriends class (Steamworks), written for this project's scripts.
namespace Steamworks
{
    /// <summary>
    /// The overlay calls the scripts use: only opening a store page, which is recorded.
    /// </summary>
    public static class SteamFriends
    {
        static SteamFriends()
        {
            UnityEngine.StandInEngine.Cleared += Reset;
        }

        // stand-in only: the app whose store page was opened last, or null.
        public static uint? LastStoreOverlayAppId { get; private set; }

        /// <summary>
        /// Opens the store page of the app in the overlay (while the client is started).
        /// </summary>
        public static void OpenStoreOverlay(uint id)
        {
            if (SteamClient.IsValid)
            {
                LastStoreOverlayAppId = id;
            }
        }

        private static void Reset()
        {
            LastStoreOverlayAppId = null;
        }
    }
}
