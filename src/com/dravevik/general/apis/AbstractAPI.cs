using com.dravevik.general.promises;

namespace com.dravevik.general.apis
{
    /// <summary>
    /// A platform store service: login, achievements and the store page. PlatformAPI drives it
    /// from its own Update and OnApplicationQuit.
    /// </summary>
    public abstract class AbstractAPI
    {
        public abstract bool IsLoggedIn();

        /// <summary>
        /// Resolves with true once the user is logged in.
        /// </summary>
        public abstract IPromise<bool> LogIn();

        /// <summary>
        /// Starts fetching the user's achievements; IsReadyForAchievements turns true when they
        /// have arrived.
        /// </summary>
        public abstract void LoadAchievements();

        public abstract bool IsReadyForAchievements();

        public abstract bool IsAchievementComplete(string id);

        /// <summary>
        /// Unlocks the achievement; resolves with whether that worked.
        /// </summary>
        public abstract IPromise<bool> SubmitAchievement(string id);

        public abstract void ClearAchievement(string id);

        public abstract void ShowStorePage();

        public abstract void Update();

        public abstract void OnApplicationQuit();
    }
}
