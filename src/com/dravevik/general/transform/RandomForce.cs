/*
 * Applies a force to a rigidbody through the base transform-element hooks, in world or local axes,
 * using impulse mode by default; GetVal always reports zero.
 */
using UnityEngine;

namespace com.dravevik.general.transform {
    public class RandomForce : AbstractRandomTransformElement {

        public Rigidbody rigidbody;
        
        public bool worldSpace = false;
        public ForceMode forceMode = ForceMode.Impulse;

        public override bool ShouldRandomiseAtRuntimeOnSlowPlatforms() {
            return true;
        }

        protected override Vector3 GetVal() {
            return Vector3.zero;
        }
        protected override void SetVal(Vector3 val) {
            if (this.worldSpace) {
                this.rigidbody.AddForce(val, this.forceMode);
            } else {
                this.rigidbody.AddRelativeForce(val, this.forceMode);
            }
        }
    }
}
