using Spine.Unity;
using UnityEngine;

/// <summary>
/// Candle that blows out at day's end and when the screen transitions out.
/// </summary>
public class Candle : MonoBehaviour
{
    [SpineAnimation]
    public string blowOutAnim;

    public SkeletonGraphic candle;
    
    public void OnEndOfDay()
    {
        BlowOut();
    }

    public void BlowOut()
    {
        candle.AnimationState.SetAnimation(0, blowOutAnim, false);
    }
    
}
