/*
 * Deactivates its own GameObject on Awake, as soon as it loads.
 */
using UnityEngine;

namespace com.dravevik.general.utils {
    public class DeactivateSelf : MonoBehaviour {
        void Awake() {
            gameObject.SetActive(false);
        }
    }
}
