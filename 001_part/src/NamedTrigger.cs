using UnityEngine;

/// <summary>
/// A story flag kept by name in the current save.
/// </summary>
[CreateAssetMenu(menuName = "Data/NamedTrigger")]
public class NamedTrigger : Trigger
{
    public override bool IsSet()
    {
        return PlayerData.currentSave.TriggerIsSet(this);
    }

    public void Set()
    {
        PlayerData.currentSave.SetNamedTriggers(new NamedTrigger[] { this });
    }

    public void UnSet()
    {
        PlayerData.currentSave.UnsetNamedTriggers(new NamedTrigger[] { this });
    }
}
