/*
 * Sequence step that, when handled, clears its listed named triggers in the current save.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Data/SequencedEvent/UnsetTrigger")]
public class UnsetTriggerEvent : SequencedEvent
{
    public NamedTrigger[] triggersToUnset;

    public void HandleEvent()
    {
        PlayerData.currentSave.UnsetNamedTriggers(triggersToUnset);
    }
}
