/// <summary>
/// A variant of a map location's event, shown once all its triggers are set.
/// </summary>
[System.Serializable]
public class TriggerDependentMapEntry
{
    public Trigger[] requiredTriggers;
    public SingleMapEntry entry;
}
