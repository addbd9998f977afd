/*
 * Mirrors a transform by negating chosen axes of its local scale, either each axis independently
 * or all chosen axes together on one roll.
 */
using UnityEngine;

namespace com.dravevik.general.transform {
    public class RandomFlip : AbstractRandomElement {

        public Transform target;

        public float chanceOfFlipping = 0.5f;
        public bool flipAllSame = false;
        public bool flipX = true;
        public bool flipY = true;
        public bool flipZ = true;

        private void OnValidate() {
            if (this.target == null) {
                this.target = this.transform;
            }
        }

        public override void DoRandom() {
            // Independent mode rolls once per enabled axis: with chance 0.5 and all three axes on,
            // every pattern of flips, including none, has probability 1/8.
            if (!this.flipAllSame) {
                Vector3 scale = this.target.localScale;
                if (this.flipX && UnityEngine.Random.value < this.chanceOfFlipping) {
                    scale.x *= -1;
                }
                if (this.flipY && UnityEngine.Random.value < this.chanceOfFlipping) {
                    scale.y *= -1;
                }
                if (this.flipZ && UnityEngine.Random.value < this.chanceOfFlipping) {
                    scale.z *= -1;
                }
                // Flips negate the current scale, so repeated calls toggle relative to the last
                // state.
                this.target.localScale = scale;
            } else if (UnityEngine.Random.value < this.chanceOfFlipping) {
                Vector3 scale = this.target.localScale;
                if (this.flipX) {
                    scale.x *= -1;
                }
                if (this.flipY) {
                    scale.y *= -1;
                }
                if (this.flipZ) {
                    scale.z *= -1;
                }
                this.target.localScale = scale;
            }
        }
    }
}
