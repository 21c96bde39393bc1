/*
 * Reads the saved language from PlayerPrefs, falling back to English when none is saved, and puts
 * the matching entry from the Inspector-set list into the Text.
 */
using Assets.Content.Scripts.System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI
{
    /// <summary>
    /// A text that the scene gives in each language; Initialize shows the current language's one.
    /// </summary>
    public class LocalisationController : MonoBehaviour
    {
        /// <summary>
        /// The language is stored under this key as the integer value of the enum.
        /// </summary>
        public const string LanguageSaveKey = "LANGUAGE";

        [SerializeField] private Text _text;
        [SerializeField] private LocalisedText[] _texts;

        public void Initialize()
        {
            var language = (LanguagesEnum) PlayerPrefs.GetInt(LanguageSaveKey, (int) LanguagesEnum.English);
            // Array.Find takes the first match, so with duplicate languages the earlier entry
            // wins; with no match the text stays as it was.
            var localisedText = global::System.Array.Find(_texts, v => v.Language == language);
            if (localisedText != null) _text.text = localisedText.Text;
        }

        [global::System.Serializable]
        public class LocalisedText
        {
            public LanguagesEnum Language;
            public string Text;
        }
    }
}
