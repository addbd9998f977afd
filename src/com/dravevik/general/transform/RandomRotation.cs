/*
 * Random transform element whose value is the target's local or world rotation as Euler angles,
 * chosen by the local flag.
 */
using UnityEngine;

namespace com.dravevik.general.transform {
    public class RandomRotation : AbstractRandomTransformElement {

        public bool local = true;

        /// <summary>
        /// Editor reset gives each axis a 0 to 360 range.
        /// </summary>
        protected override void Reset() {
            base.Reset();
            this.xMin = 0;
            this.yMin = 0;
            this.zMin = 0;
            this.xMax = 360;
            this.yMax = 360;
            this.zMax = 360;
        }

        protected override Vector3 GetVal() {
            if (this.local) {
                // Unity returns Euler angles normalised to 0..360, so a read value may differ from
                // the angles last written; -90 reads as 270.
                return this.target.localRotation.eulerAngles;
            } else {
                return this.target.rotation.eulerAngles;
            }
        }
        protected override void SetVal(Vector3 val) {
            if (this.local) {
                this.target.localRotation = Quaternion.Euler(val);
            } else {
                this.target.rotation = Quaternion.Euler(val);
            }
        }
    }
}
