using UnityEngine;
using TMPro;

/// <summary>
/// Label used while inspecting an item. isEditable chooses between the plain text and an input
/// field.
/// </summary>
public class InspectLabel : Label
{
    [SerializeField] private TMP_InputField inputField;
    [SerializeField] private bool isEditable;
    [SerializeField] private RuntimeItemReference currentlyInspectedItem;

    private void Awake()
    {
        text.gameObject.SetActive(!isEditable);
        inputField.gameObject.SetActive(isEditable);
    }

    public override void UpdateVisuals()
    {
        // With no inspected item, the previously set itemData is kept.
        if(currentlyInspectedItem.data != null)
        {
            itemData = currentlyInspectedItem.data.itemData;
        }
        base.UpdateVisuals();
        // Typing changes the input field but not the label last drawn, which the base skips redrawing
        // when it matches; the field is put back to the drawn (saved) text each time.
        inputField.text = text.text;
    }

    protected override void UpdateLayout(LabelShape labelShape, LabelIcon labelIcon)
    {
        base.UpdateLayout(labelShape, labelIcon);
        RectTransform layout = GetLayout(labelShape.shapeType);
        // The input field follows the text into the active layout so both sit in the same place.
        inputField.transform.SetParent(layout);
        inputField.transform.localScale = Vector3.one;
    }

    protected override void SetText(string labelText)
    {
        inputField.text = labelText;
        base.SetText(labelText);
    }
}
