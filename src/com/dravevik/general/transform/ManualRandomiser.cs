/*
 * Runs DoRandom on a list of random elements on Awake, on OnEnable, or both, depending on its two
 * flags.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.dravevik.general.transform
{
    public class ManualRandomiser : MonoBehaviour {

        public List<com.dravevik.general.transform.AbstractRandomElement> randomElements;

        public bool onEnable = false;

        public bool onAwake = true;

        protected virtual void Awake() {
            if (onAwake) DoRandom();
        }

        protected virtual void OnEnable() {
            if (onEnable) DoRandom();
        }

        private void DoRandom() {
            // randomElements must be non-null here; null entries are skipped, and elements whose
            // ShouldRandomiseAtRuntimeOnSlowPlatforms returns true are left alone.
            for (int i = 0; i < randomElements.Count; i++) {
                if (randomElements[i] != null) {
                    if (!randomElements[i].ShouldRandomiseAtRuntimeOnSlowPlatforms()) {
                        randomElements[i].DoRandom();
                    }
                }
            }
        }

        private void GetRandomElements() {
            // Gathers elements from this object and its children, inactive ones included, keeping
            // the same subset DoRandom would run.
            com.dravevik.general.transform.AbstractRandomElement[] e = this.GetComponentsInChildren<AbstractRandomElement>(true);
            this.randomElements = new List<com.dravevik.general.transform.AbstractRandomElement>();
            for (int i = 0; i < e.Length; i++) {
                if (!e[i].ShouldRandomiseAtRuntimeOnSlowPlatforms()) {
                    this.randomElements.Add(e[i]);
                }
            }
        }
    }
}
