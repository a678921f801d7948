using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace SimpleLocalization.Models
{
    /// <summary>
    /// Localized texts. Each language is a text asset Resources/Localization/&lt;id&gt;, read on first
    /// use: one "Key=Value" a line (the first '=' splits), "|" between plural forms, "\n" for a new
    /// line, blank lines and lines starting with '#' skipped.
    /// </summary>
    public static class Sl
    {
        public class Language
        {
            public Language(string id, string name)
            {
                Id = id;
                Name = name;
            }

            public string Id { get; private set; }
            public string Name { get; private set; }
        }

        private static readonly Language[] _languages = new Language[]
        {
            new Language("en", "English"),
            new Language("ru", "Русский")
        };

        private static Dictionary<string, Dictionary<string, string>> _texts;
        private static string _currentLanguage = "en";

        public static event Action<string> LanguageChanged;

        public static Language BaseLanguage { get { return _languages[0]; } }

        public static IList<Language> Languages { get { return new ReadOnlyCollection<Language>(_languages); } }

        public static bool IsLanguageExist(string id)
        {
            return Array.Exists(_languages, l => l.Id == id);
        }

        /// <summary>
        /// Switches to the language (an unknown id falls back to the base language) and raises
        /// LanguageChanged, also when that language is already the current one.
        /// </summary>
        public static void ChangeLanguage(string id)
        {
            if (!IsLanguageExist(id))
            {
                Debug.LogWarning("Unknown language: " + id);
                id = BaseLanguage.Id;
            }
            _currentLanguage = id;
            if (LanguageChanged != null)
            {
                LanguageChanged(id);
            }
        }

        /// <summary>
        /// The text in the current language, else in the base language, else the key itself.
        /// </summary>
        public static string GetValue(string key)
        {
            string language;
            return FindValue(key, out language);
        }

        /// <summary>
        /// The plural form of the text that fits the count (en: one|other; ru: one|few|many).
        /// </summary>
        public static string GetValue(string key, int count)
        {
            string language;
            string[] forms = FindValue(key, out language).Split('|');
            int form = GetPluralForm(language, count);
            return forms[Math.Min(form, forms.Length - 1)];
        }

        private static string FindValue(string key, out string language)
        {
            Load();
            string value;
            language = _currentLanguage;
            if (_texts[language].TryGetValue(key, out value))
            {
                return value;
            }
            language = BaseLanguage.Id;
            if (_texts[language].TryGetValue(key, out value))
            {
                return value;
            }
            return key;
        }

        private static int GetPluralForm(string language, int count)
        {
            int n = Math.Abs(count);
            if (language == "ru")
            {
                if (n % 10 == 1 && n % 100 != 11)
                {
                    return 0;
                }
                if (n % 10 >= 2 && n % 10 <= 4 && (n % 100 < 12 || n % 100 > 14))
                {
                    return 1;
                }
                return 2;
            }
            return n == 1 ? 0 : 1;
        }

        private static void Load()
        {
            if (_texts != null)
            {
                return;
            }
            _texts = new Dictionary<string, Dictionary<string, string>>();
            foreach (Language language in _languages)
            {
                Dictionary<string, string> texts = new Dictionary<string, string>();
                TextAsset asset = Resources.Load<TextAsset>("Localization/" + language.Id);
                if (asset == null)
                {
                    Debug.LogWarning("No localization for " + language.Id);
                }
                else
                {
                    Parse(asset.text, texts);
                }
                _texts[language.Id] = texts;
            }
        }

        private static void Parse(string text, Dictionary<string, string> texts)
        {
            foreach (string rawLine in text.Split('\n'))
            {
                string line = rawLine.TrimEnd('\r');
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
                {
                    continue;
                }
                int split = line.IndexOf('=');
                if (split < 0)
                {
                    continue;
                }
                texts[line.Substring(0, split).Trim()] = line.Substring(split + 1).Replace("\\n", "\n");
            }
        }
    }
}
