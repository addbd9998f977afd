// Stand-in for I2 Localization's Localize component (I2.Loc), written for this project's scripts.
using System.Globalization;
using TMPro;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>
    /// Writes the translation of Term, changed by PrimaryTermModifier, into the TMP_Text on its
    /// object: on enable, on Start, and on each language change while enabled. A term without a
    /// translation leaves the text as it is.
    /// </summary>
    public class Localize : MonoBehaviour
    {
        public enum TermModification
        {
            DontModify,
            ToUpper,
            ToLower,
            ToUpperFirst,
            ToTitle
        }

        public TermModification PrimaryTermModifier = TermModification.DontModify;

        private string mTerm;

        /// <summary>Setting it localizes again at once.</summary>
        public string Term
        {
            get { return mTerm; }
            set
            {
                mTerm = value;
                OnLocalize(true);
            }
        }

        /// <summary>Without force, does nothing while the component is not active and enabled.</summary>
        public void OnLocalize(bool Force = false)
        {
            if (!Force && !isActiveAndEnabled) return;
            string translation = string.IsNullOrEmpty(mTerm) ? null : LocalizationManager.GetTranslation(mTerm);
            TMP_Text target = GetComponent<TMP_Text>();
            if (translation == null || target == null) return;
            target.text = Modify(translation, PrimaryTermModifier);
        }

        private static string Modify(string s, TermModification modification)
        {
            TextInfo culture = CultureInfo.InvariantCulture.TextInfo;
            switch (modification)
            {
                case TermModification.ToUpper: return culture.ToUpper(s);
                case TermModification.ToLower: return culture.ToLower(s);
                case TermModification.ToUpperFirst:
                    s = culture.ToLower(s);
                    return s.Length == 0 ? s : culture.ToUpper(s[0]) + s.Substring(1);
                case TermModification.ToTitle: return culture.ToTitleCase(culture.ToLower(s));
                default: return s;
            }
        }

        private void OnEnable()
        {
            LocalizationManager.OnLocalizeEvent += HandleLocalize;
            OnLocalize();
        }

        private void Start()
        {
            OnLocalize();
        }

        private void OnDisable()
        {
            LocalizationManager.OnLocalizeEvent -= HandleLocalize;
        }

        private void HandleLocalize()
        {
            OnLocalize();
        }
    }
}
