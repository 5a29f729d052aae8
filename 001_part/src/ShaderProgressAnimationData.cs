/*
 * Animation settings for a shader progress value, running from 0 to 1 by default.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/Animation/ShaderProgress"))]
public class ShaderProgressAnimationData : AnimationData
{
    public float startValue = 0f;
    public float endValue = 1f;
}
