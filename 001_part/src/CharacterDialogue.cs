using UnityEngine;
using UnityEngine.Localization;

/// <summary>
/// One spoken line and the face the character makes while saying it.
/// </summary>
[System.Serializable]
public class CharacterDialogue
{
    public LocalizedString line;
    public Emotion emotion;
}
