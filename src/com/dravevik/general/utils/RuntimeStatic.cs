/*
 * On the first LateUpdate with reallyDo set, marks itself cached, then returns early on every
 * later frame.
 */
using UnityEngine;

namespace com.dravevik.general.utils {
	public class RuntimeStatic : MonoBehaviour {
		public bool reallyDo = false;
		bool _hasCached = false;

	    void LateUpdate() {
	        if(!reallyDo || _hasCached) return;
	        _hasCached = true;
	    }
	}
}
