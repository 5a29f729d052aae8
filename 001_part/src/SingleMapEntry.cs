using NormeRio.Localization;
using UnityEngine;

/// <summary>
/// The event at a map location: its text and sketch, the options offered, hints, and an ending that
/// replaces it when the ending's triggers are set.
/// </summary>
[System.Serializable]
public class SingleMapEntry
{
    /// <summary>
    /// Blank gives a random flavour text instead.
    /// </summary>
    public string phrase_eventText;
    public Sprite sketch;
    public EventOption[] options = new EventOption[0];
    /// <summary>
    /// The last hint whose triggers are set is the one given.
    /// </summary>
    public MapHint[] hints;
    public EndingData ending;

    public string eventText => LocalizationService.GetPhraseTranslation(phrase_eventText);
}
