/*
 * Sequenced event describing a character appearance: the character, a black-eyes flag, an emotion,
 * and a localized line.
 */
using UnityEngine;
using UnityEngine.Localization;

[CreateAssetMenu(menuName = ("Data/SequencedEvent/EndingCharacterEvent"))]
public class EndingCharacterEvent : SequencedEvent
{
    public CharacterData character;
    public bool hasBlackEyes;
    public CharacterSkin characterSkin;
    public TriggerDependentSkin[] triggerDependentSkins;
    public Emotion emotion;
    public LocalizedString dialogue;

    public CharacterSkin GetCharacterSkin()
    {
        // The first trigger-dependent skin whose triggers are set wins. A null array, or no match,
        // returns the base skin.
        if (triggerDependentSkins != null)
        {
            for (int i = 0 ; i < triggerDependentSkins.Length ; i++)
            {
                if (PlayerData.currentSave.TriggersSet(triggerDependentSkins[i].requiredTriggers))
                {
                    return triggerDependentSkins[i].characterSkin;
                }
            }
        }
        return characterSkin;
    }
}
