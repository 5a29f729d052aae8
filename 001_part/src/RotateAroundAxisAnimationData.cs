/*
 * Rotation animation settings between two angles given as single floats.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/Animation/RotateAroundAxis"))]
public class RotateAroundAxisAnimationData : AnimationData
{
    public float startRotation;
    public float endRotation;
}
