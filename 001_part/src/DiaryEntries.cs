/*
 * Chooses which diary entry to show from the current save's triggers, and finds a given entry's
 * position in the list.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/DiaryEntries"))]
public class DiaryEntries : ScriptableObject
{
    [SerializeField] DiaryEntryData[] entries;

    public DiaryEntryData GetTriggeredDiaryEntry()
    {
        // Before day index 18, the first entry whose triggers are set wins. From 18 onward the
        // scan runs backwards, so the last such entry wins. Example: with entries 0 and 2 both
        // set, day 5 returns 0 and day 20 returns 2.
        if (PlayerData.currentSave.currentDayIndex < 18)
        {
            for (int i = 0 ; i < entries.Length ; i++)
            {
                if (PlayerData.currentSave.TriggersSet(entries[i].requiredTriggers))
                {
                    return entries[i];
                }
            }
        }
        else
        {
            for (int i = entries.Length - 1 ; i >= 0 ; i--)
            {
                if (PlayerData.currentSave.TriggersSet(entries[i].requiredTriggers))
                {
                    return entries[i];
                }
            }
        }
        return entries[0];
    }

    public int GetIndex(DiaryEntryData diaryEntry)
    {
        for (int i = 0 ; i < entries.Length ; i++)
        {
            if (entries[i] == diaryEntry)
            {
                return i;
            }
        }
        // An entry that is not in the list also returns 0, the same as the first entry.
        return 0;
    }
}
