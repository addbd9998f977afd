/*
 * Sets this RectTransform's sizeDelta per language, choosing the first table entry matching the
 * current language or a group holding it, else the first entry; the default table copies the
 * current size.
 */
using System.Linq;
using I2.Loc;
using UnityEngine;

namespace com.dravevik.general.localisation {
	[System.Serializable]
	public class LanguageUISize {
		string[] GetLanguages() {
			return AbstractLocalise._groups.Concat(LocalizationManager.GetAllLanguages()).ToArray();
		}
		public string language;
		public Vector2 size;
	}

	[ExecuteInEditMode]
	public class UISizeLocalise : AbstractLocalise {
		public LanguageUISize[] sizes;

		/// <summary>
		/// Copies the current size into the last table entry, replacing what it held.
		/// </summary>
		void SetSizeToBottomLang() {
			if (sizes != null) {
				sizes[sizes.Length - 1].size = GetSize();
			}
		}

		void OnValidate() {
			if (sizes == null || sizes.Length == 0) {
				sizes = new LanguageUISize[] {
					new LanguageUISize { language = "English", size = GetSize() },
					new LanguageUISize { language = "French", size = GetSize() },
					new LanguageUISize { language = "German", size = GetSize() },
					new LanguageUISize { language = "Spanish", size = GetSize() },
					new LanguageUISize { language = "Portuguese (Brazil)", size = GetSize() },
					new LanguageUISize { language = "Japanese", size = GetSize() },
				};
			}
		}

		protected override void UpdateFromLanguage() {
			if (sizes == null || sizes.Length == 0) {
				return;
			}
			for (int i = 0; i < sizes.Length; i++) {
				// An earlier group entry beats a later exact match, since both tests run on each
				// entry in turn.
				if (LocalizationManager.CurrentLanguage == sizes[i].language) {
					SetSize(sizes[i].size);
					return;
				}
				if (IsLangInGroup(sizes[i].language)) {
					SetSize(sizes[i].size);
					return;
				}
			}

			SetSize(sizes[0].size);
		}

		/// <summary>
		/// Off a RectTransform, reads give zero and writes are skipped; sizeDelta equals the rect's
		/// size only when its anchors meet at one point.
		/// </summary>
		Vector2 GetSize() {
			if (transform is RectTransform) {
				return ((RectTransform)transform).sizeDelta;
			}
			return Vector2.zero;
		}

		void SetSize(Vector2 size) {
			if (transform is RectTransform) {
				((RectTransform)transform).sizeDelta = size;
			}
		}

	}
}
