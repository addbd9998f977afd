/*
 * Disables the referenced behaviour on Awake, before any Start runs.
 */
using UnityEngine;

namespace com.dravevik.general.utils {
    public class DeactivateBehaviour : MonoBehaviour {
        public Behaviour behaviour;
        void Awake() {
            behaviour.enabled = false;
        }
    }
}
