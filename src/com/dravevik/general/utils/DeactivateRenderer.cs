/*
 * Hides the referenced renderer on Awake by disabling it.
 */
using UnityEngine;

namespace com.dravevik.general.utils {
    public class DeactivateRenderer : MonoBehaviour {
        public Renderer renderer;
        void Awake() {
            renderer.enabled = false;
        }
    }
}
