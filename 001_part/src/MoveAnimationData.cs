/*
 * Move animation settings: start and end positions, plus a flag for moving relative to the initial
 * position.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/Animation/Move"))]
public class MoveAnimationData : AnimationData
{
    public Vector3 startPosition;
    public Vector3 endPosition;
    public bool moveRelativeToInitialPosition = false;
}
