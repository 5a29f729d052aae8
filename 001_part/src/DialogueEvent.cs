/*
 * Sequenced event holding an array of dialogue lines, plus a text area and an inspector button
 * drawn by NaughtyAttributes.
 */
using NaughtyAttributes;
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/SequencedEvent/Dialogue"))]
public class DialogueEvent : SequencedEvent
{
    [TextArea]
    public string bulkTextForProcessing;

    [Button]
    public void ProcessString()
    {
    }


    public CharacterDialogue[] dialogueLines;
}
