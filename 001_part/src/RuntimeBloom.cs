using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

/// <summary>
/// Fades the bloom of a post-processing volume to a new intensity while the game runs.
/// </summary>
public class RuntimeBloom : MonoBehaviour
{
    [SerializeField] private Volume volume;

    private Bloom bloom;

    private void Awake()
    {
        volume.profile.TryGet(out bloom);
    }

    /// <summary>
    /// Does nothing when the volume has no bloom.
    /// </summary>
    public void ChangeBloomAtRuntime(float targetIntensity, float time)
    {
        if (bloom == null)
            return;

        LeanTween.cancel(gameObject);
        LeanTween.value(gameObject, bloom.intensity.value, targetIntensity, time).setOnUpdate((float value) => bloom.intensity.value = value);
    }
}
