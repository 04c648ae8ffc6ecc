// Stand-in for I2.Loc.LocalizationManager (I2 Localization): the current language and term lookup; a term translates to itself unless a translation was set.
using System;
using System.Collections.Generic;

namespace I2.Loc
{
    public delegate void OnLocalizeCallback();

    /// <summary>
    /// Stand-in only: SetTranslation(language, term, translation) fills the term table that GetTranslation reads
    /// (there are no language sources). Changing CurrentLanguage raises OnLocalizeEvent.
    /// </summary>
    public static class LocalizationManager
    {
        private static readonly Dictionary<string, Dictionary<string, string>> s_Terms = new Dictionary<string, Dictionary<string, string>>();
        private static string s_Language = "English";

        public static event OnLocalizeCallback OnLocalizeEvent;

        public static string CurrentLanguage
        {
            get => s_Language;
            set
            {
                if (string.IsNullOrEmpty(value) || value == s_Language) return;
                s_Language = value;
                OnLocalizeEvent?.Invoke();
            }
        }

        /// <summary>
        /// The code is the name's first two letters, lower-cased ("English" gives "en"), and a code
        /// that is set becomes the language name itself; I2 reads codes from its language sources.
        /// </summary>
        public static string CurrentLanguageCode
        {
            get => s_Language.Length >= 2 ? s_Language.Substring(0, 2).ToLowerInvariant() : s_Language;
            set => CurrentLanguage = value;
        }

        public static List<string> GetAllLanguages(bool SkipDisabled = true)
        {
            var list = new List<string> { "English" };
            foreach (var lang in s_Terms.Keys) if (!list.Contains(lang)) list.Add(lang);
            return list;
        }

        public static void SetTranslation(string language, string term, string translation)
        {
            if (!s_Terms.TryGetValue(language, out var table)) s_Terms[language] = table = new Dictionary<string, string>();
            table[term] = translation;
        }

        public static bool TryGetTranslation(string Term, out string Translation)
        {
            if (Term != null && s_Terms.TryGetValue(s_Language, out var table) && table.TryGetValue(Term, out Translation)) return true;
            Translation = Term;
            return false;
        }

        public static string GetTranslation(string Term)
        {
            TryGetTranslation(Term, out string translation);
            return translation;
        }

        public static void LocalizeAll(bool Force = false) => OnLocalizeEvent?.Invoke();
    }
}
