/*
 * Activates target on Start, and also on every enable when onEnable is set. It does this at once,
 * or after delay seconds through a promise.
 */
using UnityEngine;

namespace com.dravevik.general.utils {
    public class ActivateGameObject : MonoBehaviour {
    	public GameObject target;
        public float delay = 0.0f;
        public bool onEnable = true;

        void Start(){
            DoActivate();
        }

        void OnEnable() {
            if(onEnable) DoActivate();
        }

        public void DoActivate() {
            // An already-active target is skipped. A delayed call made while an earlier one is
            // still pending schedules a second SetActive(true).
            if(!target.activeSelf) {
            	if(delay <= 0) target.SetActive(true);
            	else {
            		promises.StaticCoroutinableObject.WaitForSecondsAsPromise(delay).ThenDo(o => {
			            target.SetActive(true);
			        });
            	}
            }
        }
    }
}
