using UnityEngine;

[CreateAssetMenu(menuName = ("Data/LabelShapeData"))]
public class LabelShape : ScriptableObjectWithID
{
	public Sprite sprite;
	public Sprite sprite_Shadow;
	public Sprite sprite_Highlight;
	public Vector2 pivotPosition;
	//Data if this shape is selected with its default icon, or any other regular icon
	public LabelLayout layout;
	//Data if this shape is selected with an icon that has an enlarged layout
	public LabelLayout layoutWithIcon;
	public bool shouldRotate;
	/// <summary>
	/// Not serialized; assigned by AllLabelData on enable.
	/// </summary>
	public LabelShapeType shapeType { get; private set; }

	public void SetShapeType(LabelShapeType shapeType)
    {
		this.shapeType = shapeType;
    }
}
