/*
 * Drives a UI dial: dragging the pointer around the dial rotates a transform and its secondary
 * transforms, and the rotation is reported as a normalized value t from 0 to 1. The rotation is
 * accumulated across frames rather than read back from the transform, so the dial can span several
 * full turns. With snapping on, the displayed rotation jumps to nearby snap points while dragging.
 * Release settles on a snap point, or tweens to the nearest one. A looping drag sound's volume
 * follows rotation speed, and a one-shot plays on each snap.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using NaughtyAttributes;

public class DraggableButtonRadial : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

    [SerializeField] Transform toRotate;
    [SerializeField] Transform[] secondaryToRotate;
    [SerializeField] float startingValue;
    [SerializeField] float offset;
    [SerializeField] float maxFullRotations = 1;
    [SerializeField] bool snapping = false;
    [InfoBox("Values between 0 and 1")]
    [SerializeField] float[] snapPositions;
    /// <summary>
    /// Difference between the pointer's angle and the dial's angle at drag start, so grabbing
    /// anywhere on the dial does not make it jump.
    /// </summary>
    private float angleOffset;
    /// <summary>
    /// Accumulated, unwrapped rotation clamped to [offset, offset + maxRotation]; the source of
    /// truth for t.
    /// </summary>
    private float currentTotalRotation;
    private float prevAngle;

    [SerializeField] AudioClip dragSFX;
    [SerializeField] AudioClip snapSFX;

    private AmbientLoopSource dragLoop;
    /// <summary>
    /// -1 means not resting on any snap position.
    /// </summary>
    public int currentSnapIndex = -1;
    
    public event OnStartDragging onStartDragging;
    public event OnValueChange onValueChange;
    public event OnRelease onStopDragging;

    public delegate void OnRelease (float t);
    public delegate void OnStartDragging ();
    public delegate void OnValueChange (float t);

    private void Start () {
        GotoStart ();
    }

    public void GotoStart () {
        // Exact float comparison: a starting value only counts as a snap position if it is equal
        // to one of the entries.
        for (int i = 0; i < snapPositions.Length; i++) {
            if (snapPositions[i] == startingValue) {
                currentSnapIndex = i;
                break;
            }
        }
        // isDragging is false here, so the start rotation is shown without snapping.
        OnUpdateValue (ConvertTToRotation (startingValue));
    }

    public void OnBeginDrag (PointerEventData eventData) {
        isDragging = true;
        // Seeds the previous angle so the first OnDrag delta is measured from the current
        // orientation.
        prevAngle = toRotate.eulerAngles.z;
        angleOffset = Utilities.GetAngle (Utilities.InputPos (), toRotate.position) - toRotate.eulerAngles.z;
        onStartDragging?.Invoke ();

        if (dragSFX != null) {
            dragLoop = SoundManager.PlayAmbientSFXLoop (dragSFX, 0.2f, 1, Random.Range (0, dragSFX.length));
        }
    }

    public void OnDrag (PointerEventData eventData) {
        // Angles are treated as degrees, which the ±180 wrap below relies on.
        float angle = Utilities.GetAngle (Utilities.InputPos (), toRotate.position) - angleOffset;
        float deltaROtation = angle - prevAngle;
        // Wraps the delta across the 0/360 seam; e.g. prev 350, now 10 gives -340, corrected to
        // +20.
        if (deltaROtation > 180) deltaROtation -= 360;
        else if (deltaROtation < -180) deltaROtation += 360;
        currentTotalRotation += deltaROtation;
        ConstrainRotation ();

        OnUpdateValue (currentTotalRotation);
        // Stores the unclamped pointer angle, so deltas stay relative to the pointer even while
        // the rotation is pinned at a limit.
        prevAngle = angle;
    }

    bool isDragging;

    float lastRotationForVolumeSetting;
    private void Update () {
        if (dragLoop != null) {
            // Rotation change since last frame; e.g. 0.3 degrees gives a target volume of 0.6, and
            // a stationary dial fades toward silence.
            float deltaVolume = Mathf.Abs (currentTotalRotation - lastRotationForVolumeSetting);
            
            float currentVolume = dragLoop.audioSource.volume;
            float targetVolume = Mathf.Clamp01 (deltaVolume * 2);
            // Eases toward the target at a rate of deltaTime × 10 instead of jumping, to avoid
            // clicks.
            SoundManager.SetAmbientVolume (Mathf.Lerp (currentVolume, targetVolume, Mathf.Clamp01 (Time.deltaTime * 10)), dragLoop);

            lastRotationForVolumeSetting = currentTotalRotation;
        }
    }

    public void OnEndDrag (PointerEventData eventData) {
        // Resetting first makes GetSnappedRotation treat any snap as new, so releasing inside a
        // padding zone plays the snap sound.
        currentSnapIndex = -1;
        isDragging = false;
        // Runs whether or not snapping is enabled.
        this.currentTotalRotation = GetSnappedRotation ();
        // Not inside a padding zone: pick the nearer neighbour by midpoint. With positions {0,
        // 0.5, 1} and t = 0.3, the middle is 0.25, so the dial tweens to 0.5 (index 1).
        if (currentSnapIndex == -1) {

            for (int i = 0; i < snapPositions.Length - 1; i++) {
                if (t <= snapPositions[i + 1]) {
                    float middle = (snapPositions[i + 1] + snapPositions[i]) / 2;
                    if (t < middle) {
                        currentSnapIndex = i;
                        TweenTo (snapPositions[i]);
                        break;
                    } else {
                        currentSnapIndex = i + 1;
                        TweenTo (snapPositions[i + 1]);
                        break;
                    }
                }
            }
        }
        // Reports t before any tween has moved the dial.
        onStopDragging?.Invoke (t);

        if (dragLoop != null) {
            SoundManager.StopSFXLoop (dragLoop);
            dragLoop = null;
        }
    }

    float maxRotation {
        get {
            return maxFullRotations * 360;
        }
    }

    float t {
        get {
            // With offset 0 and one full rotation, a total rotation of 180 gives t = 0.5.
            return (this.currentTotalRotation - offset) / maxRotation;
        }
    }

    float ConvertTToRotation (float t) {
        return offset + (maxRotation) * t;
    }

    float ConvertRotationToT (float rotation) {
        return (rotation - offset) / maxRotation;
    }

    public void TweenToStart () {
        TweenTo (0);
    }

    public void TweenToEnd () {
        TweenTo (1);
    }

    public void TweenTo (float t) {
        float a = 0.5f;
        float targetRotation = ConvertTToRotation (t);
        // When already at the target, no tween starts and no snap sound plays.
        if (currentTotalRotation != targetRotation) {
            // Each tween step goes through OnUpdateValue, so clamping, visuals and onValueChange
            // all apply; the snap sound plays when the tween completes.
            LeanTween.value (currentTotalRotation, targetRotation, a).setOnUpdate (OnUpdateValue).setOnComplete (PlaySnapSFX);
        }
    }

    private void PlaySnapSFX () {
        if (snapSFX != null) {
            SoundManager.PlaySingleWithPitch (snapSFX, 0.8f, Random.Range (0.95f, 1.05f));
        }
    }

    private float GetSnappedRotation () {
        // Half-width of the snap zone, in t, around each position; with three positions it is 0.1
        // / 2 = 0.05.
        float padding = 0.1f / (snapPositions.Length - 1);
        for (int i = 0; i < snapPositions.Length - 1; i++) {
            // Finds the first segment [i, i+1] whose upper end is at or above t, then checks both
            // ends of it.
            if (t <= snapPositions[i + 1]) {
                if (t < snapPositions[i] + padding) {

                    if (currentSnapIndex != i) {
                        PlaySnapSFX ();
                    }
                    currentSnapIndex = i;

                    return ConvertTToRotation (snapPositions[i]);
                } else if (t > snapPositions[i + 1] - padding) {
                    if (currentSnapIndex != i + 1) {
                        PlaySnapSFX ();
                    }
                    currentSnapIndex = i + 1;

                    return ConvertTToRotation (snapPositions[i + 1]);
                } else break;
            }
        }

        currentSnapIndex = -1;
        return currentTotalRotation;
    }

    void ConstrainRotation () {
        if (currentTotalRotation < offset) {
            currentTotalRotation = offset;
        } else if (currentTotalRotation > maxRotation + offset) {
            currentTotalRotation = maxRotation + offset;
        }
    }

    /// <summary>
    /// currentTotalRotation keeps the unsnapped value, so the pointer can keep pulling past a snap;
    /// only the displayed rotation and the reported t are snapped.
    /// </summary>
    void OnUpdateValue (float val) {
        currentTotalRotation = val;
        ConstrainRotation ();

        float targetRotation = currentTotalRotation;
        if (snapping) {
            if (isDragging) {
                targetRotation = GetSnappedRotation ();
            }
        }
        toRotate.rotation = Quaternion.Euler (0, 0, targetRotation);

        for (int i = 0; i < secondaryToRotate.Length; i++) {
            secondaryToRotate[i].localRotation = Quaternion.Euler (0, 0, targetRotation);
        }
        float currentValue = ConvertRotationToT (targetRotation);
        onValueChange?.Invoke (currentValue);
    }
}
