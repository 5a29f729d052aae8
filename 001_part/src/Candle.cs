using Spine.Unity;
using UnityEngine;

/// <summary>
/// Candle that blows out at day's end.
/// </summary>
public class Candle : MonoBehaviour
{
    [SpineAnimation]
    public string blowOutAnim;

    public SkeletonGraphic candle;
    
    public void OnEndOfDay()
    {
        candle.AnimationState.SetAnimation(0, blowOutAnim, false);
    }
    
}
