using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One location of the older grid map: its event, the variants that replace it once their triggers
/// are set, and an optional entry that follows it.
/// </summary>
[CreateAssetMenu(menuName = ("Data/MapEntry"))]
public class MapEntry : ScriptableObject
{
    public string gridRef;
    public string phrase_locationName;

    public SingleMapEntry entry = new SingleMapEntry();
    /// <summary>
    /// The first variant whose triggers are set is shown instead of entry.
    /// </summary>
    public List<TriggerDependentMapEntry> triggerDependentEntries = new List<TriggerDependentMapEntry>();

    public MapEntry continuedEntry;
    public Trigger[] requiredTriggersForContinue = new Trigger[0];

    public bool canUseMagicViewerAfter;
}
