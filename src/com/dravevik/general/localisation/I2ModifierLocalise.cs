/*
 * Chooses one term modification for the current I2 language and pushes it onto every Localize
 * component under this object, inactive ones included, then makes each re-localise. Entries are
 * scanned in order. The first one whose language equals the current name, or whose group code
 * covers it, wins; with no match the first entry is used. In the editor, OnValidate fills an empty
 * list with ten languages, all sharing the first child Localize's modifier.
 */
using System;
using System.Linq;
using I2.Loc;
using UnityEngine;

namespace com.dravevik.general.localisation
{
	[Serializable]
	public class LanguageI2Modifier
	{
		public string language;
		public Localize.TermModification modifier;

		/// <summary>
		/// Group codes come first, followed by every I2 language name, so both kinds of value can
		/// be offered for the language field.
		/// </summary>
		private string[] GetLanguages()
		{
			return AbstractLocalise._groups.Concat(LocalizationManager.GetAllLanguages(true)).ToArray();
		}
	}

	[ExecuteInEditMode]
	public class I2ModifierLocalise : AbstractLocalise
	{
		public LanguageI2Modifier[] modifiers;

		protected override void UpdateFromLanguage()
		{
			if (modifiers == null || modifiers.Length == 0) {
				return;
			}

			// @formatter:off
			for (
				int i = 0, n = modifiers.Length; 
				i < n; 
				i++
			) {
				// @formatter:off
				if (LocalizationManager.CurrentLanguage == modifiers[i].language) {
					SetModifiers(modifiers[i]);
					return;
				}

				if (! IsLangInGroup(modifiers[i].language)) {
					continue;
				}
				
				SetModifiers(modifiers[i]);
				return;
				// @formatter:on
			}
			// No entry matched, so fall back to the first one. The empty case has already
			// returned, so index 0 exists.
			SetModifiers(modifiers[0]);
			// @formatter:on
		}

		protected void SetModifiers(LanguageI2Modifier modifier)
		{
			var localisers = GetComponentsInChildren<Localize>(true);
			if (localisers != null) {
				for (
					int i = 0, n = localisers.Length; 
					i < n; 
					i++
				) {
					localisers[i].PrimaryTermModifier = modifier.modifier;
					// Forcing OnLocalize makes the new modifier show at once instead of waiting
					// for the next language change.
					localisers[i].OnLocalize(true);
				}
			}
		}

		// @formatter:off
		private void OnValidate()
		{
			// Defaults are only seeded when the list is empty, so an edited list is never
			// overwritten.
			if (modifiers == null || modifiers.Length == 0) {
				// With no Localize in the children, every language takes the default modifier.
				Localize[] localisers = GetComponentsInChildren<Localize>(true);
				Localize.TermModification modifier = localisers.Length > 0 ? localisers[0].PrimaryTermModifier : default(Localize.TermModification);
				modifiers = new[] {
					new LanguageI2Modifier {
						language = "English",
						modifier = modifier
					},	new LanguageI2Modifier {
						language = "French",
						modifier = modifier
					},	new LanguageI2Modifier {
						language = "German",
						modifier = modifier
					},	new LanguageI2Modifier {
						language = "Spanish",
						modifier = modifier
					},	new LanguageI2Modifier {
						language = "Portuguese (Brazil)",
						modifier = modifier
					},	new LanguageI2Modifier {
						language = "Italian",
						modifier = modifier
					},	new LanguageI2Modifier {
						language = "Japanese",
						modifier = modifier
					},	new LanguageI2Modifier {
						language = "Korean",
						modifier = modifier
					},	new LanguageI2Modifier {
						language = "Chinese (Simplified)",
						modifier = modifier
					},	new LanguageI2Modifier {
						language = "Chinese (Traditional)",
						modifier = modifier
					}
				};
			}
		}
		// @formatter:on
	}
}
