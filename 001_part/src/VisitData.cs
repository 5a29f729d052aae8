using UnityEngine;

/// <summary>
/// One customer visit: who comes, how they look, when they come (required triggers) and what
/// happens (the sequenced events; the older options and dialogue).
/// </summary>
[CreateAssetMenu(menuName = ("Data/VisitData"))]
public class VisitData : ScriptableObject
{
    public CharacterData character;
    public bool hasBlackEyes;
    public CharacterSkin characterSkin;
    /// <summary>
    /// The first entry whose triggers are set overrides characterSkin.
    /// </summary>
    public TriggerDependentSkin[] triggerDependentSkins;
    /// <summary>
    /// Older skin name used instead of the character's spineID when not blank.
    /// </summary>
    public string characterSkinOverride;
    public Emotion entryEmotion;

    public Trigger[] requiredTriggers;
    public SequencedEvent[] visitEvents;

    public VisitDialogue visitDialogue;
    public EventOption[] options;
    public bool canOpenDrawerAfterVisit;

    public CharacterSkin GetCharacterSkin()
    {
        if (triggerDependentSkins != null)
        {
            for (int i = 0; i < triggerDependentSkins.Length; i++)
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
