// Stand-in for I2 Localization's LocalizationManager: languages and terms from Resources/I2Languages/<Language>.txt (`Term=Translation` lines); a term missing in a language falls back to English, one missing there too translates to itself; a language change re-localizes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public delegate void OnLocalizeCallback();
        public static event OnLocalizeCallback OnLocalizeEvent;

        // The chosen language is kept in PlayerPrefs, as I2 does.
        private const string FirstLanguage = "English", PrefsKey = "I2 Language";

        // Codes as LocalizationHelper.LanguageCode names them ('_' written '-').
        private static readonly Dictionary<string, string> s_Codes = new Dictionary<string, string>
        {
            { "English", "en-GB" }, { "French", "fr" }, { "German", "de" }, { "Spanish", "es" }, { "Italian", "it" },
            { "Portuguese", "pt" }, { "Russian", "ru" }, { "Polish", "pl" }, { "Turkish", "tr" }, { "Dutch", "nl" },
            { "Japanese", "ja" }, { "Korean", "ko" }, { "Chinese", "zh" },
        };

        internal static readonly List<Localize> s_Active = new List<Localize>();
        private static List<string> s_Languages;
        private static string s_Current;
        private static Dictionary<string, string> s_Terms;

        private static string Folder => Path.Combine(UnityEngine.Resources.Folder, "I2Languages");

        private static List<string> Languages
        {
            get
            {
                if (s_Languages == null)
                {
                    var found = Directory.Exists(Folder) ? Directory.GetFiles(Folder, "*.txt").Select(Path.GetFileNameWithoutExtension) : Enumerable.Empty<string>();
                    s_Languages = found.Where(l => l != FirstLanguage).OrderBy(l => l, StringComparer.Ordinal).Prepend(FirstLanguage).ToList();
                }
                return s_Languages;
            }
        }

        private static string CodeOf(string language)
        {
            return s_Codes.TryGetValue(language, out var code) ? code : language.Substring(0, Math.Min(2, language.Length)).ToLowerInvariant();
        }

        public static string CurrentLanguage
        {
            get
            {
                if (s_Current == null)
                {
                    string saved = PlayerPrefs.GetString(PrefsKey, FirstLanguage);
                    Load(Languages.Contains(saved) ? saved : FirstLanguage);
                }
                return s_Current;
            }
            set
            {
                if (value == null || !Languages.Contains(value) || value == CurrentLanguage)
                    return;
                PlayerPrefs.SetString(PrefsKey, value);
                Load(value);
                LocalizeAll();
            }
        }

        // Setting a code picks the language with that code, else the first with the same two-letter language.
        public static string CurrentLanguageCode
        {
            get { return CodeOf(CurrentLanguage); }
            set
            {
                if (string.IsNullOrEmpty(value))
                    return;
                string language = Languages.FirstOrDefault(l => string.Equals(CodeOf(l), value, StringComparison.OrdinalIgnoreCase))
                    ?? Languages.FirstOrDefault(l => string.Equals(CodeOf(l).Split('-')[0], value.Split('-', '_')[0], StringComparison.OrdinalIgnoreCase));
                if (language != null)
                    CurrentLanguage = language;
            }
        }

        public static List<string> GetAllLanguages() { return new List<string>(Languages); }
        public static List<string> GetAllLanguagesCode() { return Languages.Select(CodeOf).ToList(); }

        // The translation in the current language; a term without one is returned as it is.
        public static string GetTranslation(string Term)
        {
            if (string.IsNullOrEmpty(Term))
                return Term;
            if (CurrentLanguage != null && s_Terms.TryGetValue(Term, out var translation))
                return translation;
            return Term;
        }

        // A term the language lacks falls back to the first language's translation, as I2's default (OnMissingTranslation = Fallback) does.
        private static void Load(string language)
        {
            s_Current = language;
            s_Terms = new Dictionary<string, string>();
            if (language != FirstLanguage)
                Read(FirstLanguage);
            Read(language);
        }

        // One `Term=Translation` a line; `#` starts a comment line; `\n` in a translation is a line break.
        private static void Read(string language)
        {
            string file = Path.Combine(Folder, language + ".txt");
            if (!File.Exists(file))
                return;
            foreach (var line in File.ReadAllLines(file))
            {
                int eq = line.IndexOf('=');
                if (line.TrimStart().StartsWith("#") || eq <= 0)
                    continue;
                s_Terms[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Replace("\\n", "\n");
            }
        }

        // Every active Localize, then OnLocalizeEvent.
        private static void LocalizeAll()
        {
            foreach (var localize in s_Active.ToArray())
                localize.OnLocalize();
            OnLocalizeEvent?.Invoke();
        }
    }
}
