/*
 * Sets the font size, and optionally the spacing, of every TMP_Text under this object from a
 * per-language table, picking the first entry matching the current I2 language or a group
 * containing it.
 */
using TMPro;
using UnityEngine;

namespace com.dravevik.general.localisation {
	[ExecuteInEditMode]
	public class SizeLocalise : AbstractLocalise {
		public LanguageTextSize[] sizes;

		/// <summary>
		/// Multiplier that DoScale applies once to every size before resetting it to 1, so scaling
		/// does not compound; 1.5 turns a size of 20 into 30.
		/// </summary>
		public float scaler = 1f;

		private void DoScale() {
			if (scaler != 1) {
				for (int i = 0; i < sizes.Length; i++) {
					sizes[i].size *= scaler;
				}
				scaler = 1f;
			}
		}

		void OnValidate() {
			if (sizes == null || sizes.Length == 0) {
				// An empty table is filled with ten languages, all using the font size of the
				// first TMP_Text found, inactive ones included.
				TMP_Text tmpText = GetComponentsInChildren<TMP_Text>(true)[0];
				float fontSize = tmpText.fontSize;
				sizes = new LanguageTextSize[] {
					new LanguageTextSize { language = "English", size = fontSize },
					new LanguageTextSize { language = "French", size = fontSize },
					new LanguageTextSize { language = "German", size = fontSize },
					new LanguageTextSize { language = "Spanish", size = fontSize },
					new LanguageTextSize { language = "Portuguese (Brazil)", size = fontSize },
					new LanguageTextSize { language = "Italian", size = fontSize },
					new LanguageTextSize { language = "Japanese", size = fontSize },
					new LanguageTextSize { language = "Korean", size = fontSize },
					new LanguageTextSize { language = "Chinese (Simplified)", size = fontSize },
					new LanguageTextSize { language = "Chinese (Traditional)", size = fontSize }
				};
			}
		}

		protected void SetSize(LanguageTextSize size) {
			TMP_Text[] texts = GetComponentsInChildren<TMP_Text>(true);
			if (texts != null) {
				for (int i = 0; i < texts.Length; i++) {
					texts[i].fontSize = size.size;
					// Spacing changes only when its flag is set; otherwise the text keeps its
					// current spacing.
					if (size.useCharDist) {
						texts[i].characterSpacing = size.charDist;
					}
					if (size.useLineDist) {
						texts[i].lineSpacing = size.lineDist;
					}
				}
			}
		}
		protected override void UpdateFromLanguage() {
			if (sizes == null || sizes.Length == 0) {
				return;
			}
			for (int i = 0; i < sizes.Length; i++) {
				// Entries are tried in order with both tests, so an earlier group entry wins over
				// a later exact match; with no match the first entry is used.
				if (I2.Loc.LocalizationManager.CurrentLanguage == sizes[i].language) {
					SetSize(sizes[i]);
					return;
				}
				if (IsLangInGroup(sizes[i].language)) {
					SetSize(sizes[i]);
					return;
				}
			}

			SetSize(sizes[0]);
		}
	}
}
