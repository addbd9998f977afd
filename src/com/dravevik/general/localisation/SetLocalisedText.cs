/*
 * Fills a TMP_Text with an I2 translation and adapts it to the language's writing direction. When
 * the current language is "DevTest", or the lookup yields nothing, devText is used instead. For
 * non-empty text, the requested alignment is mirrored for right-to-left languages and mapped onto
 * the field's current vertical band. Then the text is reversed, upper-cased and stripped of
 * newlines as asked. The field's text is always assigned, even when it ends up null.
 */
using I2.Loc;
using TMPro;

namespace com.dravevik.general.localisation
{
	public static class SetLocalisedText
	{
		public static void Set(
			TMP_Text textField,
			string locID,
			TargetTextAlignment alignment = TargetTextAlignment.LEFT,
			bool toUpper = false,
			string devText = null,
			bool removeLineBreaks = false
		) {
			string translation = LocalizationManager.GetTranslation(locID);

			// Under "DevTest" the translation is dropped in favour of devText, even when devText
			// is null.
			if (LocalizationManager.CurrentLanguage == "DevTest") {
				translation = devText;
			}

			// An id with no translation falls back to devText.
			if (string.IsNullOrEmpty(translation)) {
				translation = devText;
			}

			// Alignment and direction change only when there is text to show. With empty text, the
			// field keeps its previous alignment and right-to-left flag.
			if (! string.IsNullOrEmpty(translation)) {
				TargetTextAlignment targetAlignment = GetTargetAlignment(
					alignment,
					LocalizationManager.IsRight2Left
				);

				textField.alignment = GetAlignment(
					textField.alignment,
					targetAlignment
				);

				if (LocalizationManager.IsRight2Left) {
					textField.isRightToLeftText = true;
					// The string is reversed and the field is also flagged right-to-left. Both
					// steps happen together on this branch.
					translation = I2Utils.ReverseText(translation);
				} else {
					textField.isRightToLeftText = false;
				}
			}

			if (toUpper && translation != null) {
				translation = translation.ToUpper();
			}

			if (removeLineBreaks && translation != null) {
				translation = translation.Replace("\n", "");
			}
			// A null or empty result clears the field.
			textField.text = translation;
		}

		// @formatter:off
		private static TargetTextAlignment GetTargetAlignment(
			TargetTextAlignment alignment,
			bool isRightToLeft
		) {
			// Only right-to-left languages mirror the alignment: LEFT becomes RIGHT, RIGHT becomes
			// LEFT, and CENTER stays the same.
			if (isRightToLeft) {
				switch (alignment) {
					case TargetTextAlignment.LEFT:
						return TargetTextAlignment.RIGHT;
					case TargetTextAlignment.CENTER:
						return TargetTextAlignment.CENTER;
					case TargetTextAlignment.RIGHT:
						return TargetTextAlignment.LEFT;
				}
			}

			return alignment;
		}

		private static TextAlignmentOptions GetAlignment(
			TextAlignmentOptions current, 
			TargetTextAlignment targetAlignment
		) {
			// The horizontal side comes from the target while the vertical band of the current
			// value is kept. For example, BottomLeft with target RIGHT gives BottomRight. Values
			// outside the nine basic options map to the middle row.
			switch (targetAlignment) {
				case TargetTextAlignment.LEFT:
					switch (current) {
						case TextAlignmentOptions.TopLeft:
						case TextAlignmentOptions.Top:
						case TextAlignmentOptions.TopRight:
							return TextAlignmentOptions.TopLeft;
						case TextAlignmentOptions.Left:
						case TextAlignmentOptions.Center:
						case TextAlignmentOptions.Right:
							return TextAlignmentOptions.Left;
						case TextAlignmentOptions.BottomLeft:
						case TextAlignmentOptions.Bottom:
						case TextAlignmentOptions.BottomRight:
							return TextAlignmentOptions.BottomLeft;
						default:
							return TextAlignmentOptions.Left;
					}
				case TargetTextAlignment.CENTER:
					switch (current) {
						case TextAlignmentOptions.TopLeft:
						case TextAlignmentOptions.Top:
						case TextAlignmentOptions.TopRight:
							return TextAlignmentOptions.Top;
						case TextAlignmentOptions.Left:
						case TextAlignmentOptions.Center:
						case TextAlignmentOptions.Right:
							return TextAlignmentOptions.Center;
						case TextAlignmentOptions.BottomLeft:
						case TextAlignmentOptions.Bottom:
						case TextAlignmentOptions.BottomRight:
							return TextAlignmentOptions.Bottom;
						default:
							return TextAlignmentOptions.Center;
					}
				case TargetTextAlignment.RIGHT:
					switch (current) {
						case TextAlignmentOptions.TopLeft:
						case TextAlignmentOptions.Top:
						case TextAlignmentOptions.TopRight:
							return TextAlignmentOptions.TopRight;
						case TextAlignmentOptions.Left:
						case TextAlignmentOptions.Center:
						case TextAlignmentOptions.Right:
							return TextAlignmentOptions.Right;
						case TextAlignmentOptions.BottomLeft:
						case TextAlignmentOptions.Bottom:
						case TextAlignmentOptions.BottomRight:
							return TextAlignmentOptions.BottomRight;
						default:
							return TextAlignmentOptions.Right;
					}
			}

			// Reached only for a TargetTextAlignment value other than LEFT, CENTER or RIGHT, which
			// leaves the alignment unchanged.
			return current;
		}
		// @formatter:on
	}
}
