/*
 * Pins the object at the world position and rotation it had when enabled, restoring them in each
 * LateUpdate so movement made during Update, including by parents, is undone; re-enabling captures
 * a new pose.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace com.dravevik.general.transform {
    public class TransformLock : MonoBehaviour {
        private Vector3 _position;

        private Quaternion _rotation;

        private void OnEnable() {
            this._position = this.transform.position;
            this._rotation = this.transform.rotation;
        }

        private void LateUpdate() {
            this.transform.SetPositionAndRotation(this._position, this._rotation);
        }
    }
}
