using System;
using UnityEngine;

namespace ZenraNia {
    /// <summary>
    /// The language is kept in PlayerPrefs, English by default.
    /// </summary>
    public class LanguageKit {
        const string languageKey = "Language";

        // The languages that the game's texts have, in the order ToggleLanguage steps through them.
        static readonly SupportedLanguage[] languages = { SupportedLanguage.English, SupportedLanguage.Spanish, SupportedLanguage.Portuguese };

        public SupportedLanguage GetLanguage() {
            return (SupportedLanguage)PlayerPrefs.GetInt(languageKey, (int)SupportedLanguage.English);
        }

        public void ToggleLanguage() {
            int next = (Array.IndexOf(languages, GetLanguage()) + 1) % languages.Length;
            PlayerPrefs.SetInt(languageKey, (int)languages[next]);
        }
    }
}
