/*
 * Places this object at a per-language position, using the same entry-selection order as the other
 * localise components. A RectTransform is moved by anchoredPosition3D, any other transform by
 * world position. In the editor, an empty list is seeded with six languages, all holding the
 * current position.
 */
using System;
using System.Linq;
using UnityEngine;

namespace com.dravevik.general.localisation
{
	[Serializable]
	public class LanguagePosition
	{
		public string language;
		public Vector3 pos;

		private string[] GetLanguages()
		{
			return AbstractLocalise._groups.Concat(I2.Loc.LocalizationManager.GetAllLanguages()).ToArray();
		}
	}

	[ExecuteInEditMode]
	public class PosLocalise : AbstractLocalise
	{
		public LanguagePosition[] positions;

		private void SetPosToBottomLang()
		{
			if (positions != null) {
				// Copies the current position into the last entry.
				positions[positions.Length - 1].pos = GetPos();
			}
		}

		// @formatter:off
		private void OnValidate()
		{
			if (positions == null || positions.Length == 0) {
				positions = new[] {
					new LanguagePosition {
						// Every seeded entry starts at the same current position, so nothing moves
						// until an entry is edited.
						language = "English",
						pos = GetPos()
					},	new LanguagePosition {
						language = "French",
						pos = GetPos()
					},	new LanguagePosition {
						language = "German",
						pos = GetPos()
					},	new LanguagePosition {
						language = "Spanish",
						pos = GetPos()
					},	new LanguagePosition {
						language = "Portuguese (Brazil)",
						pos = GetPos()
					},	new LanguagePosition {
						language = "Japanese",
						pos = GetPos()
					}
				};
			}
		}
		// @formatter:on

		// @formatter:off
		protected override void UpdateFromLanguage()
		{
			if (positions == null || positions.Length == 0) {
				return;
			}
			
			// The first exact language match or covering group code wins. Otherwise the first
			// entry is used after the loop.
			for (int i = 0, n = positions.Length; i < n; i++) {
				if (I2.Loc.LocalizationManager.CurrentLanguage == positions[i].language) {
					SetPos(positions[i].pos);
					return;
				}

				if (! IsLangInGroup(positions[i].language)) {
					continue;
				}
				
				SetPos(positions[i].pos);
				return;
			}
			SetPos(positions[0].pos);
		}
		// @formatter:on

		private Vector3 GetPos()
		{
			// GetPos and SetPos test the transform type the same way, so a stored value is always
			// read back in the space it was saved in.
			if (transform is RectTransform) {
				return ((RectTransform) transform).anchoredPosition3D;
			} else {
				return transform.position;
			}
		}

		private void SetPos(Vector3 pos)
		{
			if (transform is RectTransform) {
				((RectTransform) transform).anchoredPosition3D = pos;
			} else {
				transform.position = pos;
			}
		}
	}
}
