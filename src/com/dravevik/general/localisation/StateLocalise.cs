/*
 * Shows one GameObject per language: the first entry whose language is current, or names a group
 * holding it, has its object activated and every other listed object deactivated, falling back to
 * the first entry.
 */
using UnityEngine;

using I2.Loc;
using System.Linq;

namespace com.dravevik.general.localisation {
#region state

	[System.Serializable]
	public class LanguageState {
		/// <summary>
		/// Offers only actual languages, unlike the size tables, which also list groups.
		/// </summary>
		string[] GetLanguages() {
			return LocalizationManager.GetAllLanguages().ToArray();
		}
		public string language;
		public GameObject gameObject;
	}

	[ExecuteInEditMode]
	public class StateLocalise : AbstractLocalise {
		public LanguageState[] states;
		void OnValidate() {
			if (states == null || states.Length == 0) {
				// The defaults name ten languages but no objects, so nothing toggles until objects
				// are assigned.
				states = new LanguageState[] {
					new LanguageState { language = "English" },
					new LanguageState { language = "French" },
					new LanguageState { language = "German" },
					new LanguageState { language = "Spanish" },
					new LanguageState { language = "Portuguese (Brazil)" },
					new LanguageState { language = "Italian" },
					new LanguageState { language = "Japanese" },
					new LanguageState { language = "Korean" },
					new LanguageState { language = "Chinese (Simplified)" },
					new LanguageState { language = "Chinese (Traditional)" }

				};
			}
		}

		protected override void UpdateFromLanguage() {
			if (states == null || states.Length == 0) {
				return;
			}
			for (int i = 0; i < states.Length; i++) {
				if (LocalizationManager.CurrentLanguage == states[i].language) {
					SetState(states[i]);
					return;
				}
				if (IsLangInGroup(states[i].language)) {
					SetState(states[i]);
					return;
				}
			}

			SetState(states[0]);
		}

		protected void SetState(LanguageState state) {
			// Everything is switched off first, so an object shared by two entries still ends up
			// active when either is chosen.
			for (int i = 0; i < states.Length; i++) {
				if (states[i].gameObject != null) {
					states[i].gameObject.SetActive(false);
				}
			}
			if (state.gameObject != null) {
				state.gameObject.SetActive(true);
			}
		}
	}
	#endregion state
}
