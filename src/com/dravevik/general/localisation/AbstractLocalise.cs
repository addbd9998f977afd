/*
 * Gives language-dependent components a common base. Each subclass implements UpdateFromLanguage,
 * which runs on Start, on every enable, and whenever I2's LocalizationManager raises
 * OnLocalizeEvent while the object is enabled. The handler is added in OnEnable and removed in
 * OnDisable, so inactive objects get no calls. IsLangInGroup lets a subclass entry name one of the
 * group codes in _groups instead of a single language.
 */
using System.Linq;
using I2.Loc;
using UnityEngine;

namespace com.dravevik.general.localisation
{
	public abstract class AbstractLocalise : MonoBehaviour
	{
	// @formatter:off
		public static readonly System.Collections.Generic.List<string> _groups
			= new System.Collections.Generic.List<string> {
					"EN"
					, "FR DE IT ES NL PR "
					, "JP KO CN TW"
					, "TR RU"
				};
		// @formatter:on

		protected abstract void UpdateFromLanguage();

		// @formatter:off
		private void Start()
		{
			UpdateFromLanguage();
		}

		private void OnEnable()
		{
			LocalizationManager.OnLocalizeEvent += HandleOnLocalize;
			UpdateFromLanguage();
		}

		private void OnDisable()
		{
			LocalizationManager.OnLocalizeEvent -= HandleOnLocalize;
		}

		private void HandleOnLocalize()
		{
			UpdateFromLanguage();
		}
		// @formatter:on

		public static bool IsLangInGroup(string group)
		{
			// The group must equal a _groups entry exactly, including the trailing space of the
			// second one. A plain language name such as "French" gets index -1 and returns false.
			int groupIndex = _groups.IndexOf(group);
			string cur = LocalizationManager.CurrentLanguage;

			// @formatter:off
			if (groupIndex >= 0) {
				switch (groupIndex) {
					case 0:
						// Matching uses Contains on the current language name, so "Chinese
						// (Simplified)" falls in group 2.
						return cur.Contains("English");
					case 1:
						return cur.Contains("French")
							|| cur.Contains("German")
							|| cur.Contains("Italian")
							|| cur.Contains("Spanish")
							|| cur.Contains("Portuguese")
							|| cur.Contains("Dutch");
					case 2:
						return cur.Contains("Japanese")
							|| cur.Contains("Korean")
							|| cur.Contains("Chinese");
					case 3:
						return cur.Contains("Turkish")
							|| cur.Contains("Russian");
				}
			}
			// @formatter:on

			return false;
		}
	}
}
