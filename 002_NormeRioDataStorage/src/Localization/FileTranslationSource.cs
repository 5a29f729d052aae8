using System.Collections.Generic;
using UnityEngine;

namespace NormeRio.Localization
{
    /// <summary>
    /// A scene object that imports the phrase translations and hands them to the LocalizationService.
    /// </summary>
    public abstract class FileTranslationSource : MonoBehaviour
    {
        protected List<Translation> _translations = new List<Translation>();

        protected abstract void ImportTranslations();

        protected virtual void Awake()
        {
            ImportTranslations();
            LocalizationService.AddTranslations(_translations);
        }
    }
}
