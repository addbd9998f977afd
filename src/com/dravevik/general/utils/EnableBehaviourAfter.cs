/*
 * On Start, waits the given number of seconds through a promise, then enables the behaviour if it
 * still exists.
 */
using UnityEngine;

namespace com.dravevik.general.utils {
    public class EnableBehaviourAfter : MonoBehaviour {
        public MonoBehaviour behaviour;
        public float wait = 1f;

        void Start() {
            promises.StaticCoroutinableObject.WaitForSecondsAsPromise(wait).ThenDo(o => {
                // Unity's null comparison also treats a destroyed behaviour as null, so a
                // destroyed one is skipped.
                if(behaviour != null && behaviour.gameObject != null) behaviour.enabled = true;
            });
        }
    }
}
