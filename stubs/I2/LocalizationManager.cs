// Stand-in for I2 Localization's LocalizationManager (I2.Loc), written for this project's scripts.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>
    /// Terms come from the tab-separated text resource "I2Languages" (Resources.Load), read on
    /// first use: a header row "Key", language names...; then a row a term: the term, then its
    /// translation in each language ("\n" in a cell is a line break). The first language is the
    /// default. StandInEngine.Clear forgets it all (and the event's handlers).
    /// </summary>
    public static class LocalizationManager
    {
        public delegate void OnLocalizeCallback();

        private static readonly string[] RightToLeftLanguages =
            { "Arabic", "Hebrew", "Persian", "Farsi", "Urdu", "Pashto", "Sindhi", "Uyghur", "Yiddish", "Dhivehi" };

        private static List<string> _languages;
        private static Dictionary<string, string[]> _terms;
        private static string _currentLanguage;

        static LocalizationManager()
        {
            StandInEngine.Cleared += () =>
            {
                _languages = null;
                OnLocalizeEvent = null;
            };
        }

        /// <summary>Raised when CurrentLanguage changes.</summary>
        public static event OnLocalizeCallback OnLocalizeEvent;

        /// <summary>Setting a language the source lacks (or the current one) changes nothing.</summary>
        public static string CurrentLanguage
        {
            get
            {
                EnsureLoaded();
                return _currentLanguage;
            }
            set
            {
                EnsureLoaded();
                string language = _languages.Find(l => l == value)
                    ?? _languages.Find(l => string.Equals(l, value, StringComparison.OrdinalIgnoreCase));
                if (language == null || language == _currentLanguage) return;
                _currentLanguage = language;
                OnLocalizeEvent?.Invoke();
            }
        }

        /// <summary>True when the current language is written right to left (Arabic, Hebrew...).</summary>
        public static bool IsRight2Left
        {
            get
            {
                string language = CurrentLanguage;
                return Array.Exists(RightToLeftLanguages, l => language.StartsWith(l, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>The term's translation in the current language; null when the term or its translation is missing or empty.</summary>
        public static string GetTranslation(string Term)
        {
            EnsureLoaded();
            int column = _languages.IndexOf(_currentLanguage);
            if (Term == null || column < 0 || !_terms.TryGetValue(Term, out string[] row) || column >= row.Length) return null;
            return string.IsNullOrEmpty(row[column]) ? null : row[column];
        }

        public static List<string> GetAllLanguages(bool SkipDisabled = true)
        {
            EnsureLoaded();
            return new List<string>(_languages);
        }

        // stand-in only: replaces the terms with this tab-separated source (the I2Languages format) and selects its first language.
        public static void LoadSource(string tsv)
        {
            _languages = new List<string>();
            _terms = new Dictionary<string, string[]>();
            string[] lines = (tsv ?? "").Split('\n');
            bool header = true;
            foreach (string rawLine in lines)
            {
                string line = rawLine.TrimEnd('\r');
                if (line.Length == 0) continue;
                string[] cells = line.Split('\t');
                if (header)
                {
                    for (int i = 1; i < cells.Length; i++) _languages.Add(cells[i].Trim());
                    header = false;
                    continue;
                }
                var translations = new string[cells.Length - 1];
                for (int i = 1; i < cells.Length; i++) translations[i - 1] = cells[i].Replace("\\n", "\n");
                _terms[cells[0]] = translations;
            }
            _currentLanguage = _languages.Count > 0 ? _languages[0] : "";
        }

        private static void EnsureLoaded()
        {
            if (_languages != null) return;
            TextAsset source = Resources.Load("I2Languages") as TextAsset;
            LoadSource(source != null ? source.text : null);
        }
    }
}
