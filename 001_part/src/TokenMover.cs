/*
 * Moves a spawned token: it drifts along its velocity, pauses, then flies to the target while
 * shrinking. On arrival it raises onTokenAppliedEvent and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class TokenMover : MonoBehaviour
{
    public GameEvent onTokenAppliedEvent;

    public void SetTarget(Vector3 initialVelocity, Transform target)
    {
        float time = Random.Range(0.4f, 0.6f);
        float delay = 0.5f;
        // The drift lasts 0.4 to 0.6 seconds and homing starts 0.3 to 0.4 seconds after it ends.
        // For example, time 0.5 starts homing at 0.8 to 0.9 seconds. The value named delay is the
        // homing duration.
        float delayTime = time + (Random.Range(0.3f, 0.4f));

        LeanTween.move(gameObject, transform.position + (initialVelocity * time), time).setEase(LeanTweenType.easeOutCubic);
        LeanTween.move(gameObject, target, delay).setDelay(delayTime).setEase(LeanTweenType.easeInCubic).setOnComplete(OnReachedDestination);
        LeanTween.scale(gameObject, Vector3.one * 0.5f, delay).setDelay(delayTime);
    }

    void OnReachedDestination()
    {
        onTokenAppliedEvent.Raise();
        Destroy(gameObject);
    }
}
