/*
 * PlayMaker action that maps a numeric language ID to a language name, sets it as I2
 * Localization's current language, then finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace com.dravevik.playmaker
{
	public class PMSetLanguageFromID : FsmStateAction
	{
		public FsmInt languageID;
		
		public override void OnEnter()
		{
			// IDs 1 to 10 are handled, so 5 selects "Portuguese (Brazil)". Any other value,
			// including 0, matches no case and leaves the current language unchanged, though the
			// action still finishes.
			switch (languageID.Value)
			{
				case 1:
					I2.Loc.LocalizationManager.CurrentLanguage = "English";
					break;
				case 2:
					I2.Loc.LocalizationManager.CurrentLanguage = "French";
					break;
				case 3:
					I2.Loc.LocalizationManager.CurrentLanguage = "German";
					break;
				case 4:
					I2.Loc.LocalizationManager.CurrentLanguage = "Spanish";
					break;
				case 5:
					I2.Loc.LocalizationManager.CurrentLanguage = "Portuguese (Brazil)";
					break;
				case 6:
					I2.Loc.LocalizationManager.CurrentLanguage = "Italian";
					break;
				case 7:
					I2.Loc.LocalizationManager.CurrentLanguage = "Japanese";
					break;
				case 8:
					I2.Loc.LocalizationManager.CurrentLanguage = "Korean";
					break;
				case 9:
					I2.Loc.LocalizationManager.CurrentLanguage = "Chinese (Simplified)";
					break;
				case 10:
					I2.Loc.LocalizationManager.CurrentLanguage = "Chinese (Traditional)";
					break;
			}
			Finish();
		}
	}
}
