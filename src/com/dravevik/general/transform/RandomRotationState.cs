/*
 * Sets a transform's local rotation to one of a list of Euler-angle presets, each equally likely.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.dravevik.general.transform {
    public class RandomRotationState : AbstractRandomElement {

        public List<Vector3> rotations;
        public Transform target;

        private void OnValidate() {
            if (this.target == null) {
                this.target = this.transform;
            }
        }

        /// <summary>
        /// Editor reset reuses OnValidate, so a newly added component targets its own transform.
        /// </summary>
        protected virtual void Reset() {
            this.OnValidate();
        }

        public override void DoRandom() {
            // rotations must hold at least one entry.
            int i = Random.Range(0, this.rotations.Count);
            this.target.localRotation = Quaternion.Euler(this.rotations[i]);
        }
    }
}
