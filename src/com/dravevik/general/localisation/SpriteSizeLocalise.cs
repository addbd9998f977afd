/*
 * Resizes this object's SpriteRenderer per language, using the first table entry that matches the
 * current language or a group holding it, and fills a default table from the renderer's current
 * size.
 */
using System.Linq;
using I2.Loc;
using UnityEngine;

namespace com.dravevik.general.localisation {
#region sprite_sprite
	[System.Serializable]
	public class LanguageSpriteSize {
		/// <summary>
		/// Lists group names from AbstractLocalise._groups followed by every language
		/// LocalizationManager knows.
		/// </summary>
		string[] GetLanguages() {
			return AbstractLocalise._groups.Concat(LocalizationManager.GetAllLanguages()).ToArray();
		}
		public string language;
		public Vector2 size;
	}

	[ExecuteInEditMode]
	public class SpriteSizeLocalise : AbstractLocalise {
		public LanguageSpriteSize[] sizes;

		private SpriteRenderer _spriteRenderer;

		/// <summary>
		/// Copies the renderer's current size into the last table entry, overwriting whatever that
		/// entry held.
		/// </summary>
		void SetSizeToBottomLang() {
			if (sizes != null) {
				sizes[sizes.Length - 1].size = GetSize();
			}
		}

		void OnValidate() {
			if (sizes == null || sizes.Length == 0) {
				// Six default languages, each starting from the size the renderer has now.
				sizes = new LanguageSpriteSize[] {
					new LanguageSpriteSize { language = "English", size = GetSize() },
					new LanguageSpriteSize { language = "French", size = GetSize() },
					new LanguageSpriteSize { language = "German", size = GetSize() },
					new LanguageSpriteSize { language = "Spanish", size = GetSize() },
					new LanguageSpriteSize { language = "Portuguese (Brazil)", size = GetSize() },
					new LanguageSpriteSize { language = "Japanese", size = GetSize() },
				};
			}
		}

		protected override void UpdateFromLanguage() {
			if (sizes == null || sizes.Length == 0) {
				return;
			}
			for (int i = 0; i < sizes.Length; i++) {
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
		/// The renderer is looked up once and cached; without one, reads give zero and writes do
		/// nothing.
		/// </summary>
		Vector2 GetSize() {
			if (_spriteRenderer == null) {
				_spriteRenderer = GetComponent<SpriteRenderer>();
			}
			if (_spriteRenderer != null) {
				return _spriteRenderer.size;
			}
			return Vector2.zero;
		}

		void SetSize(Vector2 size) {
			if (_spriteRenderer == null) {
				_spriteRenderer = GetComponent<SpriteRenderer>();
			}
			if (_spriteRenderer != null) {
				_spriteRenderer.size = size;
			}
		}
	}
#endregion sprite_sprite
}
