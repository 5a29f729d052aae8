/*
 * Holds the catalogues of label colours, shapes and icons, and turns an ID into an entry. When no
 * entry's ID matches, it returns the matching default asset instead. IDs come from
 * ScriptableObjectWithID, so every lookup compares asset names. OnEnable gives each shape a
 * LabelShapeType. GetShape uses the type the caller asks for to choose which shape list to search.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(menuName = ("Data/AllLabelData"))]
public class AllLabelData : ScriptableObject
{
	public LabelColour defaultColour;
	public LabelShape defaultShape_Type1;
	public LabelShape defaultShape_Type2;
	public LabelIcon defaultIcon;

	[SerializeField] List<LabelColour> _labelColours;
	public List<LabelColour> labelColours { get { return _labelColours; } }

	[SerializeField] List<LabelShape> _labelShapes_Type1;
	public List<LabelShape> labelShapes_Type1 { get { return _labelShapes_Type1; } }

	[SerializeField] List<LabelShape> _labelShapes_Type2;
	public List<LabelShape> labelShapes_Type2 { get { return _labelShapes_Type2; } }

	[SerializeField] List<LabelIcon> _labelIcons;
	public List<LabelIcon> labelIcons { get { return _labelIcons; } }

	private void OnEnable()
    {
		for (int i = 0; i < _labelShapes_Type1.Count; i++)
        {
			_labelShapes_Type1[i].SetShapeType(LabelShapeType.Type1);
        }
		for (int i = 0; i < _labelShapes_Type2.Count; i++)
        {
			// Type2 shapes marked shouldRotate are tagged Type1, not Type2. Their own shapeType
			// then differs from the list they sit in.
			if (_labelShapes_Type2[i].shouldRotate)
				_labelShapes_Type2[i].SetShapeType(LabelShapeType.Type1);
            else
				_labelShapes_Type2[i].SetShapeType(LabelShapeType.Type2);
		}
    }

	public LabelColour GetColour(string ID)
	{
		// Find returns the first match, so when two entries share an ID the earlier one wins.
		LabelColour cData = labelColours.Find(delegate (LabelColour colour) { return colour.ID == ID; });
		if (cData == null)
			return defaultColour;
		return cData;
	}

	public LabelShape GetShape(string ID, LabelShapeType shapeType)
	{
		List<LabelShape> list = shapeType == LabelShapeType.Type2 ? labelShapes_Type2 : labelShapes_Type1;
		LabelShape lShape = list.Find(delegate (LabelShape shape) { return shape.ID == ID; });
		if (lShape == null)
		{
			if (shapeType == LabelShapeType.Type2)
				return defaultShape_Type2;
			else
				return defaultShape_Type1;
		}
		return lShape;
	}

	public LabelIcon GetIcon(string ID)
	{
		LabelIcon lData = labelIcons.Find(delegate (LabelIcon icon) { return icon.ID == ID; });
		if (lData == null)
			return defaultIcon;
		return lData;
	}
}
