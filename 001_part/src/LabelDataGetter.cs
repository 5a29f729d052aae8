/*
 * Builds label data for an item from its saved label in the current save, resolving the saved
 * shape, colour and icon IDs through AllLabelData. The shape lookup also uses the item's label
 * shape type. The item-only overloads fetch the saved label on each call, while GetLabel fetches
 * it once and passes it to the SavedLabel overloads. The default label uses the default icon,
 * colour and Type1 shape, with empty text.
 */
using UnityEngine;

public class LabelDataGetter : MonoBehaviour
{
    [SerializeField] AllLabelData _allLabelData;
    public AllLabelData allLabelData => _allLabelData;

    public SingleLabelData GetLabel(ItemData itemData)
    {
        SavedLabel savedLabel = GetSavedLabel(itemData);

        return new SingleLabelData(GetLabelIcon(savedLabel), GetLabelColour(savedLabel), GetLabelShape(itemData, savedLabel), GetLabelText(savedLabel));
    }

    public SingleLabelData GetDefaultLabel()
    {
        return new SingleLabelData(_allLabelData.defaultIcon, _allLabelData.defaultColour, _allLabelData.defaultShape_Type1, "");
    }

    private SavedLabel GetSavedLabel(ItemData itemData)
    {
        // Expects a save entry for the item; Label checks ItemSaveExists before calling GetLabel.
        return PlayerData.currentSave.GetSavedItem(itemData.ID).label;
    }

    public LabelShape GetLabelShape(ItemData itemData)
    {
        return GetLabelShape(itemData, GetSavedLabel(itemData));
    }

    public LabelColour GetLabelColour(ItemData itemData)
    {
        return GetLabelColour(GetSavedLabel(itemData));
    }

    public LabelIcon GetLabelIcon(ItemData itemData)
    {
        return GetLabelIcon(GetSavedLabel(itemData));
    }

    public string GetLabelText(ItemData itemData)
    {
        return GetLabelText(GetSavedLabel(itemData));
    }

    public LabelShape GetLabelShape(ItemData itemData, SavedLabel savedLabel)
    {
        return _allLabelData.GetShape(savedLabel.shapeID, itemData.labelShapeType);
    }

    public LabelColour GetLabelColour(SavedLabel savedLabel)
    {
        
        return _allLabelData.GetColour(savedLabel.colourID);
    }

    public LabelIcon GetLabelIcon(SavedLabel savedLabel)
    {
        return _allLabelData.GetIcon(savedLabel.iconID);
    }

    public string GetLabelText(SavedLabel savedLabel)
    {
        return savedLabel.labelText;
    }
}
