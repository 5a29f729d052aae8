/*
 * Supplies translations to the localization source from a TranslationData asset, taking its
 * translations collection directly and logging the count.
 */
using NormeRio.Localization;
using UnityEngine;

public class CSVTranslationHandler : FileTranslationSource
{
    public TranslationData translationData;

    protected override void ImportTranslations()
    {
        Debug.Log("Import translations");
        _translations = translationData.translations;
        Debug.Log("Imported translations (total: " + _translations.Count + ")");
    }
}
