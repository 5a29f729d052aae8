/// <summary>
/// A hint for a map event, available once its triggers are set.
/// </summary>
[System.Serializable]
public class MapHint
{
    public Trigger[] requiredTriggers;
    public string phrase_hint;
}
