/*
 * Sets this object's local scale from a per-language entry, chosen by the same order as the other
 * localise components: exact name, then group code, then the first entry. It has no
 * ExecuteInEditMode attribute. An empty list is seeded with a single entry holding the current
 * scale.
 */
using System;
using System.Linq;
using UnityEngine;

namespace com.dravevik.general.localisation
{
	[Serializable]
	public class LanguageScale
	{
		public string language;
		public Vector3 scale = Vector3.one;

		private string[] GetLanguages()
		{
			return AbstractLocalise._groups.Concat(I2.Loc.LocalizationManager.GetAllLanguages()).ToArray();
		}
	}

	public class ScaleLocalise : AbstractLocalise
	{
		public LanguageScale[] scales;

		private void SetScaleToBottomLang()
		{
			if (scales != null) {
				// Copies the current local scale into the last entry.
				scales[scales.Length - 1].scale = GetScale();
			}
		}

		// @formatter:off
		private void OnValidate()
		{
			if (scales == null || scales.Length == 0) {
				scales = new[] {
					new LanguageScale()
				};
				// The seed uses the group code "EN", so it matches any current language whose name
				// contains "English".
				scales[0].language = "EN";
				scales[0].scale = GetScale();
			}
		}
		// @formatter:on

		// @formatter:off
		protected override void UpdateFromLanguage()
		{
			if (scales == null || scales.Length == 0) {
				return;
			}
			
			for (int i = 0, n = scales.Length; i < n; i++) {
				if (I2.Loc.LocalizationManager.CurrentLanguage == scales[i].language) {
					SetScale(scales[i].scale);
					return;
				}

				if (! IsLangInGroup(scales[i].language)) {
					continue;
				}
				
				SetScale(scales[i].scale);
				return;
			}
			// When nothing matches, the first entry is used; for the seed entry alone, that means
			// every language.
			SetScale(scales[0].scale);
		}
		// @formatter:on

		private Vector3 GetScale()
		{
			return transform.localScale;
		}

		private void SetScale(Vector3 scale)
		{
			transform.localScale = scale;
		}
	}
}
