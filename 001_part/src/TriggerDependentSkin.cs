/// <summary>
/// A skin paired with the trigger checks that select it. The skin pickers in this code take the
/// first entry whose triggers are set.
/// </summary>
[System.Serializable]
public class TriggerDependentSkin
{
    public CharacterSkin characterSkin;
    public TriggerCheck[] requiredTriggers;
}
