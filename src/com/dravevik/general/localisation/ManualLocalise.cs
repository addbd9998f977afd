/*
 * Writes the translation of locID into the TMP_Text on the same object through
 * SetLocalisedText.Set, on Awake, Start and every enable. It does not subscribe to language-change
 * events. OnValidate flags an id whose translation comes back null or empty.
 */
using I2.Loc;
using TMPro;
using UnityEngine;

namespace com.dravevik.general.localisation
{
	public class ManualLocalise : MonoBehaviour
	{
		public string locID;
		public TargetTextAlignment alignment;
		public bool toUpper;

		private TMP_Text _textfield;

		[HideInInspector] public bool _isLocIDInvalid;

		private void OnValidate()
		{
			string translation = LocalizationManager.GetTranslation(locID);
			_isLocIDInvalid = string.IsNullOrEmpty(translation);
		}

		private void Awake()
		{
			// Awake caches the text field first. Without a TMP_Text, every DoSetText call does
			// nothing.
			_textfield = GetComponent<TMP_Text>();
			DoSetText();
		}

		private void Start()
		{
			DoSetText();
		}

		private void OnEnable()
		{
			DoSetText();
		}

		private void DoSetText()
		{
			if (_textfield != null) {
				SetLocalisedText.Set(_textfield, locID, alignment, toUpper);
			}
		}
	}
}
