/*
 * Rotation animation settings between two Vector3 rotations.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/Animation/Rotate"))]
public class RotateAnimationData : AnimationData
{
    public Vector3 startRotation;
    public Vector3 endRotation;
}
