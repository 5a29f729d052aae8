/*
 * Drives a clock face from the saved cycle index. Start moves the hands and moon to that index and
 * begins a tick that turns the third hand 6 degrees each second. Releasing the pendulum drag stops
 * the tick, plays the pendulum animation and then advances the index, wrapping at the length of
 * handRotations1. GoTo then tweens each hand to its angle for that index and cross-fades the moon
 * sprite. Index 10 instead sets the second and third hands spinning and shaking until a later GoTo
 * cancels their tweens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HandPositionSetter : MonoBehaviour
{
    [SerializeField]
    private GameObject hand1;
    [SerializeField]
    private GameObject hand2;
    [SerializeField]
    private GameObject hand3;
    [SerializeField]
    private Image image_Moon;
    [SerializeField]
    private Image image_Moon2;
    [SerializeField]
    private float[] handRotations1;
    [SerializeField]
    private float[] handRotations2;
    [SerializeField]
    private float[] handRotations3;
    [SerializeField]
    private Sprite[] moonSequence;
    [SerializeField]
    private SimpleAnimation moonFadeAnim1;
    [SerializeField]
    private SimpleAnimation moonFadeAnim2;
    [SerializeField]
    private AnimationGroup moonAnims;
    [SerializeField]
    private AnimationGroup moonAnims2;
    [SerializeField]
    private VerticalDragger pendulumDragger;
    [SerializeField]
    private SimpleAnimation pendulumAnim;

    /// <summary>
    /// Cleared on the first pendulum release; the tick chain then ends because each tick only
    /// schedules the next while this is set.
    /// </summary>
    private bool clockTicking = true;

    private void OnEnable()
    {
        pendulumDragger.onEndDrag += OnEndDraggingPendulum;
    }

    private void OnDisable()
    {
        pendulumDragger.onEndDrag -= OnEndDraggingPendulum;
    }

    void Start()
    {
        GoTo(PlayerData.currentSave.currentClockCycleIndex);
        StartCoroutine(ClockTick());
    }

    private IEnumerator ClockTick()
    {
        // Each tick waits one second and turns hand3 6 degrees clockwise, so a full turn takes 60
        // ticks.
        yield return new WaitForSeconds(1f);

        if (clockTicking)
        {
            Vector3 eulerAngles = hand3.transform.eulerAngles;
            eulerAngles.z -= 6f;
            hand3.transform.eulerAngles = eulerAngles;

            StartCoroutine(ClockTick());
        }
    }

    private void OnEndDraggingPendulum()
    {
        pendulumAnim.AnimateIn(GoToNextInSequence);
        clockTicking = false;
        SoundManager.PlaySingleWithPitch(SoundManager.Instance.sfx.clockPendulumMove, 0.5f, Random.Range(0.9f, 1.1f));
    }

    private void GoToNextInSequence()
    {
        PlayerData.currentSave.currentClockCycleIndex++;
        // Example with 12 rotations: index 11 becomes 12, which wraps to 0. handRotations2,
        // handRotations3 and moonSequence need at least as many entries.
        if(PlayerData.currentSave.currentClockCycleIndex >= handRotations1.Length)
        {
            PlayerData.currentSave.currentClockCycleIndex = 0;
        }
        GoTo(PlayerData.currentSave.currentClockCycleIndex);

        if(PlayerData.currentSave.clockShowingFrontFace)
        {
            SoundManager.PlaySingle(SoundManager.Instance.sfx.clockHandWhir, 1f, false);
        }
        else
        {
            SoundManager.PlaySingleWithPitch(SoundManager.Instance.sfx.clockMoonShine, 0.8f, Random.Range(0.9f, 1.1f));
        }
    }

    private void GoTo(int index)
    {
        // Index 10 also runs at Start when the save holds it, so the crunch sound and spinning
        // hands return on load.
        if(index == 10)
        {
            SetHand(index, hand1, handRotations1);
            Hand2MovementBrokenClock();
            Hand3MovementBrokenClock();

            SoundManager.PlaySingle(SoundManager.Instance.sfx.brokenClockCrunch, 0.2f, false);
        }
        else
        {
            SetHand(index, hand1, handRotations1);
            SetHand(index, hand2, handRotations2);
            SetHand(index, hand3, handRotations3);
        }

        // The old moon sprite moves to image_Moon2 at zero alpha before image_Moon gets the new
        // one, and the two fade animations then run in opposite directions.
        image_Moon2.sprite = image_Moon.sprite;
        Color color = image_Moon2.color;
        color.a = 0f;
        image_Moon2.color = color;
        image_Moon.sprite = moonSequence[index];
        moonFadeAnim1.AnimateIn();
        moonFadeAnim2.AnimateOut();

        moonAnims.AnimateOut();
        // Both moon groups animate out, and when the second finishes, AnimateIn brings both back
        // in.
        moonAnims2.AnimateOut(AnimateIn);
    }

    private void AnimateIn()
    {
        moonAnims.AnimateIn();
        moonAnims2.AnimateIn();

    }

    private void SetMoon(int index)
    {
        image_Moon.sprite = moonSequence[index];
        moonAnims.AnimateIn();
    }

    private void SetHand(int index, GameObject hand, float[] rotations)
    {
        float seconds = 1f;

        Vector3 endEulerAngles = hand.transform.localEulerAngles;
        // The stored rotation is negated, so positive values in the arrays turn the hand
        // clockwise.
        endEulerAngles.z = -rotations[index];

        // Cancelling first stops any earlier tween on this hand, including the endless
        // broken-clock loops.
        LeanTween.cancel(hand);

        LeanTween.rotateLocal(hand, endEulerAngles, seconds);
    }

    private void Hand1MovementBrokenClock()
    {
        Vector3 endEulerAngles = hand1.transform.localEulerAngles;
        endEulerAngles.z -= 5f;

        LeanTween.cancel(hand1);
        LeanTween.rotateLocal(hand1, endEulerAngles, 0.1f).setDelay(0.1f).setEase(LeanTweenType.easeOutElastic).setOnComplete(Hand1MovementBrokenClock);
    }

    private void Hand2MovementBrokenClock()
    {
        Vector3 endEulerAngles = hand2.transform.localEulerAngles;
        endEulerAngles.z += 90f;

        LeanTween.cancel(hand2);
        // Each pass adds 90 degrees over 0.5 s and then calls itself, so hand2 spins at a steady
        // 180 degrees per second until cancelled.
        LeanTween.rotateLocal(hand2, endEulerAngles, 0.5f).setEase(LeanTweenType.linear).setOnComplete(Hand2MovementBrokenClock);
    }

    private void Hand3MovementBrokenClock()
    {
        Vector3 endEulerAngles = hand3.transform.localEulerAngles;
        endEulerAngles.z += 5f;

        LeanTween.cancel(hand3);
        // Ping-pongs 5 degrees every 0.05 s for as long as the tween is not cancelled, giving a
        // jitter.
        LeanTween.rotateLocal(hand3, endEulerAngles, 0.05f).setEase(LeanTweenType.linear).setLoopPingPong();
    }
}
