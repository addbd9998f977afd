/*
 * Random transform element on local scale that can drive all axes from one x value, so the object
 * scales uniformly.
 */
using UnityEngine;

namespace com.dravevik.general.transform {
    public class RandomScale : AbstractRandomTransformElement {
        public bool useXForAll = true;

        protected override void Reset() {
            base.Reset();
            this.xMin = 1;
            this.yMin = 1;
            this.zMin = 1;
            this.xMax = 1;
            this.yMax = 1;
            this.zMax = 1;
        }

        protected override Vector3 GetVal() {
            return this.target.localScale;
        }

        /// <summary>
        /// With useXForAll, x is drawn here when useX is off, copied to enabled y and z, and then x
        /// is restored. Example: range 1..2, draw 0.5, y and z on: y = z = 1.5, x unchanged.
        /// </summary>
        protected override void SetVal(Vector3 val) {
            if (this.useXForAll) {
                if (!this.useX) {
                    val.x = Random.value * (xMax - xMin) + xMin;
                }
                if (this.useY) {
                    val.y = val.x;
                }
                if (this.useZ) {
                    val.z = val.x;
                }
                if (!this.useX) {
                    val.x = this.target.localScale.x;
                }
            }
            this.target.localScale = val;
        }

        protected override bool UseXMinMax() {
            return this.useXForAll || this.useX;
        }

        /// <summary>
        /// The y and z ranges go unused under useXForAll, since those axes copy x.
        /// </summary>
        protected override bool UseYMinMax() {
            return this.useY && !this.useXForAll;
        }

        protected override bool UseZMinMax() {
            return this.useZ && !this.useXForAll;
        }
    }
}
