/// <summary>
/// Colour tab of the label editor. It fills button i with labelColours[i], so there must be at
/// least as many colours as buttons, and it saves a chosen colour's ID for the inspected item.
/// </summary>
public class LabelColoursTab : LabelTab<LabelColour>
{
    protected override LabelColour GetLabelData(ItemData itemData)
    {
        return labelDataGetter.GetLabelColour(itemData);
    }

    protected override void SaveLabelData()
    {
        PlayerData.currentSave.UpdateLabelColour(currentlyInspectedItem.data.itemData.ID, currentlySelectedButton.data.ID);
    }

    protected override void UpdateData()
    {
        for(int i = 0; i < selectButtons.Length; i++)
        {
            selectButtons[i].SetData(labelDataGetter.allLabelData.labelColours[i]);
        }
    }
}
