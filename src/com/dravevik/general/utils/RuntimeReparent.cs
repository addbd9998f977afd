/*
 * Moves this object under newParent on Awake, or to the root when it is null.
 */
using UnityEngine;

namespace com.dravevik.general.utils {
    public class RuntimeReparent : MonoBehaviour {
        public Transform newParent;

        void Awake() {
            transform.parent = newParent;
        }
    }
}
