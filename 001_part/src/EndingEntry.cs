using UnityEngine;

/// <summary>
/// One step of an ending: a title, text, character, plant request, fade or continuation, as
/// entryType says; the other fields serve the types that use them.
/// </summary>
[System.Serializable]
public class EndingEntry
{
    public EndingEntryType entryType;
    public string phrase_text;
    public Sprite sketch;

    public CharacterData character;
    public string characterAltSkin;

    public PlantData plantRequired;
    public PlantData[] plantsRequired;

    /// <summary>
    /// Continuation entries go on with every one of these whose triggers are set.
    /// </summary>
    public EndingData[] triggerDependentContinuations;

    public bool doFlash;
    public bool playEndingMusic;
    public AudioClip sfx;
}
