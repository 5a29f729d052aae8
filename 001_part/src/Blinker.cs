/*
 * Plays a Spine blink animation on this object's SkeletonGraphic at random intervals.
 */
using Spine.Unity;
using UnityEngine;

public class Blinker : MonoBehaviour
{
    [SpineAnimation]
    public string anim_Blink;

    SkeletonGraphic skeletonGraphic;

    private void Start()
    {
        skeletonGraphic = GetComponent<SkeletonGraphic>();
        ResetCountdown();
    }

    private float countdown;

    private void Update()
    {
        countdown -= Time.deltaTime;
        if (countdown <= 0)
        {
            ResetCountdown();
            Blink();
        }
    }

    private void ResetCountdown()
    {
        // Uses the integer overload of Random.Range, so the wait is a whole number of seconds from
        // 2 to 9.
        countdown = Random.Range(2, 10);
    }

    private void Blink()
    {
        // Track 10 keeps the blink separate from animations on lower tracks.
        skeletonGraphic.AnimationState.SetAnimation(10, anim_Blink, false); 
    }
}
