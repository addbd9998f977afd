/*
 * Connects the store service to a Steam client for the full game's id: the constructor starts the
 * client only if it is not already valid, and a failed start only logs, leaving the client invalid
 * so each later call returns false or does nothing. Update has to run every frame, since it pumps
 * the client's callbacks, which is how the stats event subscribed in LoadAchievements arrives and
 * how a pending LogIn promise gets resolved. OnApplicationQuit undoes the subscription and shuts
 * the client down.
 */
using System;
using com.dravevik.general.promises;
using Steamworks;
using UnityEngine;

namespace com.dravevik.general.apis
{
    /// <summary>
    /// The store service on Steam. The client is started for the full game; the demo's id is
    /// kept but not used.
    /// </summary>
    public class SteamworksAPI : AbstractAPI
    {
        private readonly uint _fullGameID;
        private readonly uint _demoID;
        /// <summary>
        /// The one pending login promise; null when nobody is waiting or once Update has resolved
        /// it.
        /// </summary>
        private Promise<bool> _logIn;
        /// <summary>
        /// Guards the event subscription so repeated LoadAchievements calls add the handler once;
        /// cleared on quit together with the unsubscribe.
        /// </summary>
        private bool _statsRequested;
        private bool _statsReceived;

        public SteamworksAPI(uint fullGameID, uint demoID)
        {
            _fullGameID = fullGameID;
            _demoID = demoID;

            try
            {
                // A client started by an earlier instance is reused; starting it twice throws.
                if (!SteamClient.IsValid)
                {
                    SteamClient.Init(fullGameID);
                }
            }
            catch (Exception e)
            {
                // Without a running Steam client the service stays logged out.
                Debug.LogWarning("Steam could not start: " + e.Message);
            }
        }

        public override bool IsLoggedIn()
        {
            return SteamClient.IsValid && SteamClient.IsLoggedOn;
        }

        /// <summary>
        /// Resolves at once when already logged in, otherwise from Update once the client is.
        /// </summary>
        public override IPromise<bool> LogIn()
        {
            if (IsLoggedIn())
            {
                return Promise<bool>.Resolved(true);
            }

            // Callers that ask while not logged in all get this same promise, so one Update
            // resolves them together.
            if (_logIn == null)
            {
                _logIn = new Promise<bool>();
            }
            return _logIn;
        }

        public override void LoadAchievements()
        {
            if (!SteamClient.IsValid)
            {
                return;
            }

            if (!_statsRequested)
            {
                _statsRequested = true;
                SteamUserStats.OnUserStatsReceived += OnUserStatsReceived;
            }
            // The request is sent on every call, including repeats, though the handler is attached
            // only once.
            SteamUserStats.RequestCurrentStats();
        }

        public override bool IsReadyForAchievements()
        {
            return SteamClient.IsValid && _statsReceived;
        }

        public override bool IsAchievementComplete(string id)
        {
            if (!SteamClient.IsValid)
            {
                return false;
            }
            return new Achievement(id).State;
        }

        public override IPromise<bool> SubmitAchievement(string id)
        {
            // With no client nothing is triggered, and stats are stored only after Trigger
            // succeeds; the result comes back in an already resolved promise.
            bool success = SteamClient.IsValid
                && new Achievement(id).Trigger(false)
                && SteamUserStats.StoreStats();
            return Promise<bool>.Resolved(success);
        }

        public override void ClearAchievement(string id)
        {
            if (SteamClient.IsValid)
            {
                new Achievement(id).Clear();
            }
        }

        public override void ShowStorePage()
        {
            if (SteamClient.IsValid)
            {
                SteamFriends.OpenStoreOverlay(_fullGameID);
            }
        }

        public override void Update()
        {
            if (SteamClient.IsValid)
            {
                // Pumps the client's queued callbacks, including the stats event, so achievement
                // readiness depends on Update being called.
                SteamClient.RunCallbacks();
            }

            if (_logIn != null && IsLoggedIn())
            {
                // The field is cleared before Resolve, so the next wait starts a fresh promise.
                Promise<bool> logIn = _logIn;
                _logIn = null;
                logIn.Resolve(true);
            }
        }

        public override void OnApplicationQuit()
        {
            if (_statsRequested)
            {
                // Detached before Shutdown so the handler is not left on the static event; the
                // flag reset lets a later LoadAchievements subscribe again.
                SteamUserStats.OnUserStatsReceived -= OnUserStatsReceived;
                _statsRequested = false;
            }

            if (SteamClient.IsValid)
            {
                SteamClient.Shutdown();
            }
        }

        private void OnUserStatsReceived()
        {
            _statsReceived = true;
        }
    }
}
