/*
 * Creates a Steamworks-backed API object in Awake and stores it in a static field shared by all
 * callers. It logs in first if needed, then loads achievements. Each frame it forwards Update to
 * the API. On quit it shuts the API down and clears the field, after which ShowStorePage does
 * nothing.
 */
using com.dravevik.general.apis;
using UnityEngine;

namespace Code.com.dravevik.general.apis
{
    public class PlatformAPI : MonoBehaviour
    {
        public uint steamDemoID;
        public uint steamFullGameID;
        public string gameCoreStoreID;
        public string gogClientID;
        public string gogClientSecret;
    
        public static AbstractAPI api;
    
        public void Awake()
        {
            Debug.Log("Create new API");
            api = new SteamworksAPI(steamFullGameID, steamDemoID);
    
            if (api != null)
            {
                if (api.IsLoggedIn())
                {
                    api.LoadAchievements();
                }
                else
                {
                    // Achievements load only after the login promise resolves.
                    api.LogIn().Then(o => api.LoadAchievements());
                }
            }
        }
    
        private void Update()
        {
            api?.Update();
        }

        private void OnApplicationQuit()
        {
            api?.OnApplicationQuit();
            api = null;
        }

        private void ClearAchievement(string id)
        {
            api?.ClearAchievement(id);
        }
    
        public static void ShowStorePage()
        {
            if (api != null)
            {
                api.ShowStorePage();
            }
        }
    }
}
