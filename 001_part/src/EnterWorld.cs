/*
 * Plays an entrance effect for a new world. It snaps the camera and shelving to the shop view,
 * spawns a prefab child at double scale and tweens it down to normal size over one second.
 * Meanwhile bloom and vignette fade out and lens distortion swings through three stages. Start
 * must run before OnEnteredWorld, because it captures the original intensities that every tween
 * value multiplies. When the last lens tween completes, all effects fade back to their captured
 * values over one second and the spawned instance is destroyed.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

public class EnterWorld : MonoBehaviour
{
    [SerializeField] public CameraMover cameraMover;
    [SerializeField] public ShelvingAreaMover shelvingAreaMover;
    [SerializeField] public GameObject newWorldPrefab;

    public InspectorContainer inspectorContainer;


    // --- POST PROCESSING --- //
    public Volume volume;
    private Bloom bloom;
    private Vignette vignette;
    private LensDistortion lensDistortion;
    private float bloom_initialValue;
    private float vignette_initialValue;
    private float lensDistortion_initialValue;

    // --- PRIVATE VARS --- //
    private GameObject newWorld;


    // --- UNITY METHODS --- //
    
    private void Start()
    {
        // Each TryGet caches the override component and records its starting intensity, which
        // serves as the 1.0 reference for every tween multiplier below.
        if(volume.profile.TryGet(out bloom))
        {
            bloom_initialValue = bloom.intensity.value;
        }
        if(volume.profile.TryGet(out vignette))
        {
            vignette_initialValue = vignette.intensity.value;
        }
        if(volume.profile.TryGet(out lensDistortion))
        {
            lensDistortion_initialValue = lensDistortion.intensity.value;
        }
    }


    // PUBLIC METHODS

    public void OnEnteredWorld()
    {
        cameraMover.SetCameraModeInstant(CameraMode.Shop);
        shelvingAreaMover.MoveToCentreInstant();
        inspectorContainer.ExitInspect(true);

        newWorld = Instantiate(newWorldPrefab, transform);

        // The world starts at twice its normal size, so the tween to 1 shrinks it into place.
        float newScale = 1 * 2;
        newWorld.transform.localScale = new Vector3(newScale, newScale, newScale);

        newScale = 1f;
        float scaleTransitionSpeed = 1f;
        LeanTween.scale(newWorld, new Vector3(newScale, newScale, newScale), scaleTransitionSpeed).setEase(LeanTweenType.easeOutCubic);

        // Animate post processing in reverse
        LeanTween.value(1, 0, scaleTransitionSpeed * 3f).setOnUpdate(UpdatePostProcessing).setEase(LeanTweenType.easeInCubic);
        // Lens values are multipliers on the captured intensity: 1 to 1.5 in the first second, 1.5
        // to -1.2 from 1 s, then -1.2 to 0 from 2 s. With a captured 0.4, the distortion goes 0.4,
        // 0.6, -0.48, then 0.
        LeanTween.value(1, 1.5f, scaleTransitionSpeed).setOnUpdate(UpdatePostProcessingLens).setEase(LeanTweenType.easeOutCubic);
        LeanTween.value(1.5f, -1.2f, scaleTransitionSpeed).setDelay(scaleTransitionSpeed).setOnUpdate(UpdatePostProcessingLens).setEase(LeanTweenType.easeInOutQuint);
        // Only this last tween calls OnFinishedAnimating, at about 3 s, which is when the 3 s
        // bloom and vignette fade also reaches 0.
        LeanTween.value(-1.2f, 0, scaleTransitionSpeed).setDelay(scaleTransitionSpeed * 2).setOnUpdate(UpdatePostProcessingLens).setEase(LeanTweenType.easeOutElastic).setOnComplete(OnFinishedAnimating);
    }

    private void UpdatePostProcessing(float t)
    {
        bloom.intensity.value = bloom_initialValue * t;
        vignette.intensity.value = vignette_initialValue * t;
    }

    private void UpdatePostProcessingLens(float t)
    {
        lensDistortion.intensity.value = lensDistortion_initialValue * t;
    }

    private void OnFinishedAnimating()
    {
        // Both updaters are driven from 0 back to 1, because the entrance sequence left every
        // effect at zero intensity.
        LeanTween.value(0, 1, 1).setOnUpdate(UpdatePostProcessing).setEase(LeanTweenType.easeOutCubic);
        LeanTween.value(0, 1, 1).setOnUpdate(UpdatePostProcessingLens).setEase(LeanTweenType.easeOutCubic);

        Destroy(newWorld);
    }
}
