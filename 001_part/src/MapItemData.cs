/*
 * Item data for a map: active and inactive change icons, a localized title, and narration for the
 * already-exploring case.
 */
using UnityEngine;
using UnityEngine.Localization;

[CreateAssetMenu(menuName = ("Data/MapItemData"))]
public class MapItemData : ItemData
{
    public Sprite mapChangeIcon_Active, mapChangeIcon_Inactive;
    public LocalizedString mapTitle;
    public LocalizedString narration_AlreadyExploring;
}
