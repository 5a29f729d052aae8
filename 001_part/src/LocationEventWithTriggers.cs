/// <summary>
/// Groups location events under the trigger checks that gate them, with a flag marking the group as
/// unskippable.
/// </summary>
[System.Serializable]
public class LocationEventWithTriggers
{
    public bool unskippableEvent = false;
    public TriggerCheck[] requiredTriggers;
    public SequencedEvent[] locationEvents;
}
