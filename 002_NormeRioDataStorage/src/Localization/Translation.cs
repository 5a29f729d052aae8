using System;

namespace NormeRio.Localization
{
    /// <summary>
    /// One phrase's text in one locale.
    /// </summary>
    [Serializable]
    public class Translation
    {
        public string locale;
        public string phrase;
        public string text;
    }
}
