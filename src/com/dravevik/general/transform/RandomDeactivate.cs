/*
 * Deactivates a target object with the given probability when DoRandom runs; it never reactivates
 * it, and a chance of 0 leaves it active.
 */
using UnityEngine;

namespace com.dravevik.general.transform {
    public class RandomDeactivate : AbstractRandomElement {
        public GameObject target;

        public float chanceOfDeactivating = 0.5f;

        private void OnValidate() {
            if (this.target == null) {
                this.target = this.gameObject;
            }
        }

        public override void DoRandom() {
            if (UnityEngine.Random.value < this.chanceOfDeactivating) {
                this.target.SetActive(false);
            }
        }
    }
}
