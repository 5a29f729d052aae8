/*
 * A map location with a localized name, a plain date string, and groups of events gated by
 * triggers. Its ID is its asset name. The inspector shows a warning that later groups take
 * priority.
 */
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.Localization;

[CreateAssetMenu(menuName = ("Data/MapLocationData"))]
public class MapLocationData : ScriptableObjectWithID
{
    public LocalizedString locationName;
    public string locationDate;

    [InfoBox("Ordering of events is important! Later events are prioritised so they will be shown if their triggers have been met.", EInfoBoxType.Warning)]

    public LocationEventWithTriggers[] locationEventsWithTriggers;
}
