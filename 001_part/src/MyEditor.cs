using UnityEngine;

/// <summary>
/// Root of the story-data viewer: lays out every day with its prologue and visits, and builds the
/// map event panels that options and items lead to.
/// </summary>
public class MyEditor : MonoBehaviour
{
    public static Color triggerColour = new Color(1f, 0.75f, 0.2f);

    /// <summary>
    /// Rewards of the secret drawer, which any visit that can open it gives.
    /// </summary>
    public EventReward drawerRewards;

    /// <summary>
    /// Map places the magic viewer reveals once it can be used.
    /// </summary>
    public string[] magicViewerMapLocations;

    [SerializeField] private AllCharacterVisits allVisits;
    [SerializeField] private AllMapEntries allMapEntries;
    [SerializeField] private Transform container;
    [SerializeField] private GameObject labelPrefab;
    [SerializeField] private GameObject prologuePrefab;
    [SerializeField] private GameObject visitPrefab;
    [SerializeField] private GameObject mapEventPrefab;

    private void Start()
    {
        for (int i = 0; i < allVisits.days.Length; i++)
        {
            int dayNo = allVisits.days[i].dayNo;

            Instantiate(labelPrefab, container).GetComponent<MyEditor_Label>().SetText("DAY " + dayNo);
            Instantiate(prologuePrefab, container).GetComponent<MyEditor_Prologue>().SetDay(dayNo);

            for (int j = 0; j < allVisits.days[i].visits.Length; j++)
                Instantiate(visitPrefab, container).GetComponent<MyEditor_Visit>().SetVisit(allVisits.days[i].visits[j], j + 1, dayNo);
        }
    }

    /// <summary>
    /// Adds the map entry at gridRef under parent, with its trigger-dependent variants and its
    /// continuations; an unknown grid ref is shown as a warning.
    /// </summary>
    public void AddMapEntriesFromGridRef(Transform parent, string gridRef, int dayIndex, int visitIndex)
    {
        MapEntry mapEntry = allMapEntries.GetMapEntry(gridRef);
        if (mapEntry == null)
        {
            MyEditor_Label label = Instantiate(labelPrefab, parent).GetComponent<MyEditor_Label>();
            label.SetText("WARNING: No map entry at " + gridRef);
            label.SetColour(Color.red);
            return;
        }

        AddMapEntry(parent, mapEntry, dayIndex, visitIndex, false);
    }

    private void AddMapEntry(Transform parent, MapEntry mapEntry, int dayIndex, int visitIndex, bool continuation)
    {
        Instantiate(mapEventPrefab, parent).GetComponent<MyEditor_MapEvent>().SetMapEvent(mapEntry.gridRef, mapEntry.entry, dayIndex, visitIndex, continuation);

        for (int i = 0; i < mapEntry.triggerDependentEntries.Count; i++)
        {
            Instantiate(mapEventPrefab, parent).GetComponent<MyEditor_MapEvent>().SetMapEvent(mapEntry.gridRef, mapEntry.triggerDependentEntries[i].entry, mapEntry.triggerDependentEntries[i].requiredTriggers, dayIndex, visitIndex, continuation);
        }

        if (mapEntry.continuedEntry != null)
            AddMapEntry(parent, mapEntry.continuedEntry, dayIndex, visitIndex, true);
    }
}
