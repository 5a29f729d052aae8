/*
 * Colour button that tints its image with its data's colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class LabelSelectColour : LabelSelectButton<LabelColour>
{
    [SerializeField] private Image image_Colour;

    public override void SetData(LabelColour labelColour)
    {
        base.SetData(labelColour);
        image_Colour.color = labelColour.color;
    }
}
