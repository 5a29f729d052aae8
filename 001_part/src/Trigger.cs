using UnityEngine;

/// <summary>
/// A condition on the current save. Subclasses override IsSet; a plain Trigger asset checks the
/// save by its triggerType (the older data form).
/// </summary>
[CreateAssetMenu(menuName = "Data/Trigger")]
public class Trigger : ScriptableObject
{
    public TriggerType triggerType;
    public NamedTrigger namedTrigger;
    public PlantData plant;
    public ItemData item;
    public bool triggerMustNotBeSet;

    public virtual bool IsSet()
    {
        return PlayerData.currentSave.TriggerIsSet(this);
    }
}
