/*
 * One curse entry: its localized name and its localized body text.
 */
using UnityEngine;
using UnityEngine.Localization;

[CreateAssetMenu(menuName = ("Data/CurseData"))]
public class CurseData : ScriptableObject
{
    public LocalizedString curseName;
    public LocalizedString curseText;
}
