/*
 * Random element that reads and writes a rigidbody's angular velocity through the base
 * transform-element hooks, treating a missing rigidbody as zero and ignoring writes to it.
 */
using UnityEngine;

namespace com.dravevik.general.transform {
    public class RandomAngularVelocity : AbstractRandomTransformElement {
        
        public Rigidbody rigidbody;

        protected override Vector3 GetVal() {
            if (this.rigidbody == null) {
                return Vector3.zero;
            }
            return this.rigidbody.angularVelocity;
        }
        protected override void SetVal(Vector3 val) {
            if (this.rigidbody != null) {
                this.rigidbody.angularVelocity = val;
            }
        }
        
        /// <summary>
        /// Returning true makes ManualRandomiser skip this element.
        /// </summary>
        public override bool ShouldRandomiseAtRuntimeOnSlowPlatforms() {
            return true;
        }
    }
}
