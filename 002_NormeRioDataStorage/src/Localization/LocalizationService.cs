using System.Collections.Generic;

namespace NormeRio.Localization
{
    /// <summary>
    /// Looks up phrase translations for the current locale.
    /// </summary>
    public static class LocalizationService
    {
        private static readonly Dictionary<string, string> phrases = new Dictionary<string, string>();

        public static Locale CurrentLocale { get; set; } = Locale.en;

        public static void AddTranslations(List<Translation> translations)
        {
            foreach (Translation t in translations)
            {
                phrases[t.locale + "/" + t.phrase] = t.text;
            }
        }

        /// <summary>
        /// The phrase in the current locale, else the key itself.
        /// </summary>
        public static string GetPhraseTranslation(string phrase)
        {
            string text;
            return phrases.TryGetValue((string)CurrentLocale + "/" + phrase, out text) ? text : phrase;
        }
    }
}
