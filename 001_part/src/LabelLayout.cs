/*
 * Position and size for a label layout, referenced from LabelShape.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Data/LabelLayout")]
public class LabelLayout : ScriptableObject
{
	public Vector3 position;
	public Vector2 size;
}
