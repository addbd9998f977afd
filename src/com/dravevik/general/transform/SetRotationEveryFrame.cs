/*
 * Overwrites the object's rotation every frame with fixed Euler angles, in local or world space by
 * isLocal, so rotation set elsewhere is replaced on the next Update.
 */
using UnityEngine;

namespace com.dravevik.general.transform {
    public class SetRotationEveryFrame : MonoBehaviour {

        public bool isLocal = false;
        public Vector3 rotation;

        
        

        private void Update() {
            if (isLocal) {
                this.transform.localRotation = Quaternion.Euler(this.rotation);
            } else {
                this.transform.rotation = Quaternion.Euler(this.rotation);
            }
        }
    }
}
