using UnityEngine;

namespace NormeRio.Localization
{
    /// <summary>
    /// Marks a string field as a locale code for the inspector; it changes nothing at run time.
    /// </summary>
    public class LocalePropertyAttribute : PropertyAttribute
    {
        public readonly bool allowEmpty;
        public readonly LocalePropertyDrawMode drawMode;

        public LocalePropertyAttribute(bool allowEmpty, LocalePropertyDrawMode drawMode)
        {
            this.allowEmpty = allowEmpty;
            this.drawMode = drawMode;
        }
    }
}
