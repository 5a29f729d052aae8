/*
 * A label colour, looked up by asset name through AllLabelData.GetColour.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/LabelColourData"))]
public class LabelColour : ScriptableObjectWithID
{
	public Color color;
}
