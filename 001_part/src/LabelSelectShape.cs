/*
 * Shape button that shows the shape's main, shadow and highlight sprites. Each one is resized to
 * its own native size so it matches the sprite's pixel size.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LabelSelectShape : LabelSelectButton<LabelShape>
{
    [SerializeField] private Image image_Shape;
    [SerializeField] private Image image_Shadow;
    [SerializeField] private Image image_Highlight;

    public override void SetData(LabelShape labelShape)
    {
        base.SetData(labelShape);
        image_Shape.sprite = labelShape.sprite;
        image_Shadow.sprite = labelShape.sprite_Shadow;
        image_Highlight.sprite = labelShape.sprite_Highlight;
        image_Shape.SetNativeSize();
        image_Shadow.SetNativeSize();
        image_Highlight.SetNativeSize();
    }
}
