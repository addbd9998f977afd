/*
 * Arms a countdown of random length between timeMin and timeMax when DoRandom runs, then destroys
 * or deactivates the target once the countdown expires.
 */
using UnityEngine;

namespace com.dravevik.general.transform {
    public class RandomDestroyObject : AbstractRandomElement {

        public float timeMin;
        public float timeMax;

        public GameObject target;

        public bool deactivateInstead;

        private float _time;

        private bool _started;

        public override bool ShouldRandomiseAtRuntimeOnSlowPlatforms() {
            return true;
        }

        /// <summary>
        /// Calling again restarts the countdown; ManualRandomiser never calls it because the
        /// override above returns true.
        /// </summary>
        public override void DoRandom() {
            this._time = Random.Range(timeMin, timeMax);
            this._started = true;
        }

        private void Update() {
            if (this._started) {
                this._time -= Time.deltaTime;
                if (this._time <= 0) {
                    // Clearing _started first makes the action fire once per DoRandom.
                    this._started = false;
                    this._time = 0;
                    if (this.deactivateInstead) {
                        this.target.SetActive(false);
                    } else {
                        Destroy(this.target);
                    }
                }
            }
        }
    }
}
