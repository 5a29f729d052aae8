/*
 * Scale animation settings from startScale to endScale (default 1), with an animation mode.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Data/Animation/Scale")]
public class ScaleAnimationData : AnimationData
{
    public float startScale;
    public AnimationMode animationMode;
    public float endScale = 1f;
}
