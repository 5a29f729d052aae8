using NormeRio.Localization;
using UnityEngine;

/// <summary>
/// Flavour texts for map locations that have no event text of their own.
/// </summary>
[CreateAssetMenu(menuName = ("Data/RandomMapEntries"))]
public class RandomMapEntries : ScriptableObject
{
    public string[] phrases_eventText;

    /// <summary>
    /// One of the texts at random, in the current language.
    /// </summary>
    public string GetRandom()
    {
        return LocalizationService.GetPhraseTranslation(phrases_eventText[Random.Range(0, phrases_eventText.Length)]);
    }
}
