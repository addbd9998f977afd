/*
 * Serializable per-language text layout entry: a font size defaulting to 10, plus character and
 * line spacing values, each paired with its own use flag.
 */
using System;
using System.Linq;
using I2.Loc;
using TMPro;
using UnityEngine;

namespace com.dravevik.general.localisation
{
	[Serializable]
	public class LanguageTextSize
	{
		public string language;
		public float size = 10;

		public bool useCharDist;
		public float charDist;

		public bool useLineDist;
		public float lineDist;

		private string[] GetLanguages()
		{
			return AbstractLocalise._groups.Concat(LocalizationManager.GetAllLanguages(true)).ToArray();
		}
	}
}
