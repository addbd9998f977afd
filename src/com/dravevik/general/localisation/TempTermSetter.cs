/*
 * When edited, copies a non-empty term onto the I2 Localize component on the same object, if there
 * is one.
 */
using UnityEngine;

using I2.Loc;

namespace com.dravevik.general.localisation {
	public class TempTermSetter : MonoBehaviour {
		public string term;

		void OnValidate() {
			if (!string.IsNullOrEmpty(term)) {
				Localize localize = GetComponent<Localize>();
				if (localize != null) {
					localize.Term = term;
				}
			}
		}
	}
}
