/*
 * Plays a random eye-movement animation on the SkeletonGraphic of the same GameObject after each
 * random wait of 8 to 19 seconds.
 */
using UnityEngine;
using Spine.Unity;

public class EyeMovementHandler : MonoBehaviour
{
    [SpineAnimation("", "", true, false)]
    public string[] eyeMovementAnims;

    private SkeletonGraphic skeletonGraphic;
    private float countdown;

    // Start is called before the first frame update
    void Start()
    {
        skeletonGraphic = GetComponent<SkeletonGraphic>();
        ResetCountdown();
    }

    // Update is called once per frame
    void Update()
    {
        countdown -= Time.deltaTime;

        if (countdown <= 0f)
        {
            ResetCountdown();
            DoEyeMovement();
        }
    }

    private void ResetCountdown()
    {
        // The int overload excludes the upper bound, so the wait is a whole number from 8 to 19
        // seconds.
        countdown = Random.Range(8, 20);
    }

    private void DoEyeMovement()
    {
        // Needs at least one name in eyeMovementAnims. Track 9 plays the animation once, without
        // looping, over the lower tracks.
        skeletonGraphic.AnimationState.SetAnimation(9, eyeMovementAnims[Random.Range(0, eyeMovementAnims.Length)], false);
    }
}
