/*
 * Localized hints grouped under the trigger checks they depend on.
 */
using UnityEngine;
using UnityEngine.Localization;

[System.Serializable]
public class TriggerableHints
{
    public TriggerCheck[] requiredTriggers;
    public LocalizedString[] hints;
}
