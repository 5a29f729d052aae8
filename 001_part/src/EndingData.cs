using UnityEngine;

/// <summary>
/// An ending: the entries shown in order once its required triggers are set, the triggers it sets
/// when it starts and the achievement it awards when it ends. It can stand in a visit's event
/// sequence.
/// </summary>
[CreateAssetMenu(menuName = ("Data/SequencedEvent/EndingData"))]
public class EndingData : SequencedEvent
{
    public Trigger[] requiredTriggers = new Trigger[0];
    public NamedTrigger[] triggersToSet = new NamedTrigger[0];
    public EndingEntry[] entries = new EndingEntry[0];
    public string achievementToUnlock;
}
