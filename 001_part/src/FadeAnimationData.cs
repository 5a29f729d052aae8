/*
 * Animation settings that fade alpha from startAlpha to endAlpha, which default to 0 and 1.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/Animation/Fade"))]
public class FadeAnimationData : AnimationData
{
    public float startAlpha = 0f;
    public float endAlpha = 1f;

    public bool alwaysResetToStartingAlpha = true;
}
