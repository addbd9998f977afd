/*
 * Enables or disables a target behaviour on each DoRandom; it ends disabled with the given
 * probability, so unlike RandomDeactivate it can also switch the behaviour back on.
 */
using UnityEngine;

namespace com.dravevik.general.transform {
    public class RandomDeactivateBehaviour : AbstractRandomElement {
        public MonoBehaviour target;
        
        public float chanceOfDeactivating = 0.5f;
        
        public override void DoRandom() {
            bool random = UnityEngine.Random.value >= this.chanceOfDeactivating;
            UnityEngine.Debug.Log("Random on " + random);
            this.target.enabled = random;
        }
    }
}
