/*
 * One diary entry: the triggers DiaryEntries checks to select it, its localized title, summary and
 * body, and an ending path.
 */
using UnityEngine;
using UnityEngine.Localization;

[CreateAssetMenu(menuName = ("Data/DiaryEntry"))]
public class DiaryEntryData : ScriptableObject
{
    public TriggerCheck[] requiredTriggers;
    public LocalizedString title;
    public LocalizedString summary;
    public LocalizedString entry;
    public EndingPath endingPath;
}
