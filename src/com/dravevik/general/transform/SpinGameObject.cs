/*
 * Adds speed degrees to the local Euler angles each frame, unscaled by time: a y speed of 1 at 60
 * fps is 60 degrees per second.
 */
using UnityEngine;

namespace com.dravevik.general.transform {
    public class SpinGameObject : MonoBehaviour {

        public Vector3 speed;

        private void Update() {
            Vector3 e = this.transform.localRotation.eulerAngles;
            e += speed;
            this.transform.localRotation = Quaternion.Euler(e);
        }
    }
}
