/*
 * Shape tab of the label editor. It loads the button data from the Type1 or Type2 shape list, sets
 * the radial layout's uneven spacing to 0 for Type2 and -2 otherwise, and saves a chosen shape's
 * ID. SetShapeSet indexes the list by button position, so each list needs at least as many shapes
 * as there are buttons, and any extra shapes are not shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LabelShapesTab : LabelTab<LabelShape>
{
    [SerializeField] RadialLayout radialLayout;

    protected override LabelShape GetLabelData(ItemData itemData)
    {
        return labelDataGetter.GetLabelShape(itemData);
    }

    protected override void SaveLabelData()
    {
        PlayerData.currentSave.UpdateLabelShape(currentlyInspectedItem.data.itemData.ID, currentlySelectedButton.data.ID);
    }

    protected override void UpdateData()
    {
        // Offered shapes follow the inspected item's shape type. Type2 uses its own set and every
        // other type, or no inspected item, uses Type1.
        if(currentlyInspectedItem.data == null || currentlyInspectedItem.data.itemData == null)
        {
            UpdateShapeType(LabelShapeType.Type1);
            return;
        }
        UpdateShapeType(currentlyInspectedItem.data.itemData.labelShapeType);
    }

    void UpdateShapeType(LabelShapeType shapeType)
    {
        if(shapeType == LabelShapeType.Type2)
        {
            radialLayout.SetUnevenSpacing(0f);
            SetShapeSet(labelDataGetter.allLabelData.labelShapes_Type2);
        }
        else
        {
            radialLayout.SetUnevenSpacing(-2f);
            SetShapeSet(labelDataGetter.allLabelData.labelShapes_Type1);
        }
    }

    void SetShapeSet(List<LabelShape> shapeSet)
    {
        for(int i = 0; i < selectButtons.Length; i++)
        {
            selectButtons[i].SetData(shapeSet[i]);
        }
    }
}
