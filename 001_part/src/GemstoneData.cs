/*
 * Describes a gemstone: its localized name, thaumic discipline, physical description and general
 * description, plus its sprite.
 */
using UnityEngine;
using UnityEngine.Localization;

[CreateAssetMenu(menuName = ("Data/GemstoneData"))]
public class GemstoneData : ScriptableObject
{
    public LocalizedString gemstoneName;
    public LocalizedString thaumicDiscipline;
    public LocalizedString physicalDescription;
    public LocalizedString description;
    public Sprite sprite;

}
