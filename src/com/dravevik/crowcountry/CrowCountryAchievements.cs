/*
 * Mirrors in-game trophies onto platform achievements. Once the platform API reports ready, it
 * caches which of ids 1 to 15 are already complete. From then on, every 31st frame it reads the
 * PlayMaker TrophyArray and submits any trophy that is set but not known to be unlocked. A per-id
 * countdown spaces out repeated attempts.
 */
using System.Collections.Generic;
using Code.com.dravevik.general.apis;
using HutongGames.PlayMaker;
using UnityEngine;

namespace com.dravevik.crowcountry {
    public class CrowCountryAchievements : MonoBehaviour {
        public List<string> steamIDs;
        /// <summary>
        /// Indexed directly by achievement id 1 to 15, so slot 0 stays unused. steamIDs likewise
        /// needs at least 16 entries and TrophyArray at least 16 bools.
        /// </summary>
        private int[] _attemptMade = new int[16];
        private bool[] _alreadyUnlocked = new bool[16];

        private bool _checkedUnlocked;
        private int _achieveCheckTick;
        
        public int testAchieve = 1;
        private void ClickTestAchieve() {
            if (PlatformAPI.api != null && PlatformAPI.api.IsReadyForAchievements()) {
                UnlockIfNot(testAchieve);
            }
            else {
                Debug.Log("Steam not working");
            }
        }

        private void ResetAchievements() {
            if (PlatformAPI.api != null && PlatformAPI.api.IsReadyForAchievements()) {
                var idString = GetIDString(testAchieve);
                PlatformAPI.api.ClearAchievement(idString);
            }
        }

        private string GetIDString(int id) {
            return steamIDs[id];
        }

        private void Update() {
            if (PlatformAPI.api != null && PlatformAPI.api.IsReadyForAchievements()) {
                if (!_checkedUnlocked) {
                    for (int i = 1; i <= 15; i++) {
                        var idString = GetIDString(i);
                        _alreadyUnlocked[i] = PlatformAPI.api.IsAchievementComplete(idString);
                    }

                    _checkedUnlocked = true;
                }
                
                _achieveCheckTick++;
                if (_achieveCheckTick > 30) {
                    _achieveCheckTick = 0;
                    var trophyArray = PlayMakerGlobals.Instance.Variables.FindFsmArray("TrophyArray");
                    trophyArray.SaveChanges();
                    var trophies = trophyArray.boolValues;
                    
                    for (int i = 1; i <= 15; i++) {
                        if (trophies[i]) {
                            // if achieve obtained in game and not unlocked, attempt unlock
                            if (_attemptMade[i] == 0) {
                                UnlockIfNot(i);
                            }
                        }

                        // A submission sets the countdown to 10 and this same pass lowers it to 9.
                        // A trophy that is still not unlocked is therefore retried ten checks
                        // later, about 310 frames.
                        if (_attemptMade[i] > 0) {
                            _attemptMade[i]--;
                        }
                    }
                }
            }
        }

        private void UnlockIfNot(int id) {
            // The cached flag skips the platform query once an id is known to be unlocked. It
            // becomes true only from the first scan or from a submit callback that reports
            // success.
            if (_alreadyUnlocked[id]) {
                return;
            }
            
            var idString = GetIDString(id);
            if (!PlatformAPI.api.IsAchievementComplete(idString)) {
                PlatformAPI.api.SubmitAchievement(idString).ThenDo((o) => {
                    if (o) {
                        _alreadyUnlocked[id] = true;
                    }
                });
                
                _attemptMade[id] = 10;
            }
        }
    }
}
