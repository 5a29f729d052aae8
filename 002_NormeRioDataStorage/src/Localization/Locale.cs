using System;

namespace NormeRio.Localization
{
    /// <summary>
    /// A language code ("en", "fr", ...) that converts to and from its string.
    /// </summary>
    [Serializable]
    public struct Locale
    {
        public static readonly Locale en = new Locale("en");

        public string code;

        public Locale(string code)
        {
            this.code = code;
        }

        public static implicit operator string(Locale locale)
        {
            return locale.code;
        }

        public static implicit operator Locale(string code)
        {
            return new Locale(code);
        }

        public override string ToString()
        {
            return code;
        }
    }
}
