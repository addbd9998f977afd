// Stand-in for Facepunch.Steamworks' Achievement struct (Steamworks), written for this project's scripts.
namespace Steamworks
{
    /// <summary>
    /// One achievement of the signed-in user, by identifier.
    /// </summary>
    public struct Achievement
    {
        public Achievement(string identifier)
        {
            Identifier = identifier;
        }

        public string Identifier { get; }

        /// <summary>
        /// Whether it is achieved; false until the stats were received.
        /// </summary>
        public bool State
        {
            get { return SteamUserStats.GetAchievement(Identifier); }
        }

        /// <summary>
        /// Achieves it (and stores the stats when apply); false until the stats were received.
        /// </summary>
        public bool Trigger(bool apply = true)
        {
            bool done = SteamUserStats.SetAchievement(Identifier, true);
            if (done && apply)
            {
                SteamUserStats.StoreStats();
            }
            return done;
        }

        /// <summary>
        /// Un-achieves it; false until the stats were received.
        /// </summary>
        public bool Clear()
        {
            return SteamUserStats.SetAchievement(Identifier, false);
        }
    }
}
