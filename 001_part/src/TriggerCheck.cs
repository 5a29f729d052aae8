/*
 * Passes when the trigger's set state matches shouldBeSet.
 */
using UnityEngine;

[System.Serializable]
public class TriggerCheck
{
    public Trigger trigger;
    public bool shouldBeSet = true;

    public bool PassesCheck()
    {
        return trigger.IsSet() == shouldBeSet;
    }
}
