/*
 * Applies one explosion force to a rigidbody, with strength and upward modifier each drawn
 * uniformly from their ranges, centred on another object's position.
 */
using UnityEngine;

namespace com.dravevik.general.transform {
    public class RandomExplosiveForce : AbstractRandomElement {
        public Rigidbody rigidbody;

        public GameObject explosionCentre;

        public float forceMin;
        public float forceMax;

        public float upwardsMin;
        public float upwardsMax;

        public ForceMode forceMode = ForceMode.Impulse;

        public float radius = 1;
        
        public override void DoRandom() {
            float force = UnityEngine.Random.Range(this.forceMin, this.forceMax);
            float upwards = UnityEngine.Random.Range(this.upwardsMin, this.upwardsMax);
            // Unity's explosion force falls off with distance and does nothing when the rigidbody
            // lies beyond radius.
            this.rigidbody.AddExplosionForce(force, this.explosionCentre.transform.position, this.radius, upwards, this.forceMode);
        }

        public override bool ShouldRandomiseAtRuntimeOnSlowPlatforms() {
            return true;
        }
    }
}
