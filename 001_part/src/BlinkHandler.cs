/*
 * Plays a random blink animation on the sibling SkeletonGraphic at random intervals of whole
 * seconds.
 */
using UnityEngine;
using Spine.Unity;

public class BlinkHandler : MonoBehaviour
{
    [SpineAnimation] public string[] blinkAnims;

    SkeletonGraphic skeletonGraphic;
    
    float countdown;

    void Start()
    {
        skeletonGraphic = GetComponent<SkeletonGraphic>();

        ResetCountdown();
    }

    void Update()
    {
        countdown -= Time.deltaTime;

        if ( countdown <= 0 )
        {
            ResetCountdown();
            Blink();
        }
    }

    void ResetCountdown()
    {
        // The integer overload excludes its maximum, so the wait is 2 to 9 seconds.
        countdown = Random.Range(2, 10);
    }

    void Blink()
    {
        // Track 10 layers the blink over the other tracks, and a zero mix duration makes it start
        // without blending.
        skeletonGraphic.AnimationState.SetAnimation(10, blinkAnims[Random.Range(0, blinkAnims.Length)], false).MixDuration = 0;
    }
}
