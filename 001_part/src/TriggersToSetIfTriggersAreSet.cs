/// <summary>
/// Pairs required trigger checks with the named triggers to set.
/// </summary>
[System.Serializable]
public class TriggersToSetIfTriggersAreSet
{
    public TriggerCheck[] requiredTriggers;
    public NamedTrigger[] triggersToSet;
}
