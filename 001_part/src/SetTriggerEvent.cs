/*
 * Sequence step that, when handled, sets its listed named triggers in the current save.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Data/SequencedEvent/SetTrigger")]
public class SetTriggerEvent : SequencedEvent
{
    public NamedTrigger[] triggersToSet;

    public void HandleEvent()
    {
        PlayerData.currentSave.SetNamedTriggers(triggersToSet);
    }
}
