/*
 * Random transform element whose value is the target's local or world position, chosen by the
 * local flag; reads and writes go through the base class hooks.
 */
using UnityEngine;

namespace com.dravevik.general.transform {
    public class RandomPosition : AbstractRandomTransformElement {

        public bool local = true;

        /// <summary>
        /// Editor reset zeroes every inherited min and max, after the base reset has run.
        /// </summary>
        protected override void Reset() {
            base.Reset();
            this.xMin = 0;
            this.yMin = 0;
            this.zMin = 0;
            this.xMax = 0;
            this.yMax = 0;
            this.zMax = 0;
        }

        protected override Vector3 GetVal() {
            if (this.local) {
                return this.target.localPosition;
            } else {
                return this.target.position;
            }
        }
        protected override void SetVal(Vector3 val) {
            if (this.local) {
                this.target.localPosition = val;
            } else {
                this.target.position = val;
            }
        }
    }
}
