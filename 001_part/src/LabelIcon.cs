/*
 * A label icon sprite with a scale factor that defaults to 1, looked up by asset name.
 */
using UnityEngine;

[CreateAssetMenuAttribute(menuName = ("Data/LabelIconData"))]
public class LabelIcon : ScriptableObjectWithID
{
    public Sprite sprite;
    public float iconScale = 1f;
}
