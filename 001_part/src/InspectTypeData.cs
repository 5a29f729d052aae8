/*
 * Describes an inspect type: an icon, localized text, and a cursor with its hotspot.
 */
using UnityEngine;
using UnityEngine.Localization;

[CreateAssetMenu(menuName = ("Data/InspectType"))]
public class InspectTypeData : ScriptableObject
{
    public Sprite icon;
    public LocalizedString text;
    public CursorWithHotspot cursor;
}
