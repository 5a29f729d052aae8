/*
 * Dims an item's 2D light, and an optional image, as the item's location gets darker. Awake
 * captures the authored light values and image alpha as full-brightness baselines. Every frame the
 * location's darkness, taken as 0 when there is no location, scales them down.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering.Universal;

public class LightHider : MonoBehaviour
{
    [SerializeField] private Light2D light2D;
    [SerializeField] private Image image;
    private Item item;
    private float intensity;
    private float volumeIntensity;
    private float imageAlpha;
    private bool volumetricEnabled;

    private void Awake()
    {
        item = GetComponentInParent<Item>();
        if (item == null)
        {
            // Without a parent Item there is no darkness to follow, so the component removes
            // itself.
            Destroy(this);
            return;
        }
        // Only the part above 1 is stored, so the intensity never falls below 1 whatever the
        // darkness.
        intensity = light2D.intensity - 1f;
        volumeIntensity = light2D.volumeIntensity;
        volumetricEnabled = light2D.volumeIntensityEnabled;
        if(image != null)
        {
            imageAlpha = image.color.a;
        }
    }
    private void OnEnable()
    {
        item.onLocationDarknessChanged += OnDarknessChanged;
    }
    private void OnDisable()
    {
        if (item == null)
            return;

        item.onLocationDarknessChanged -= OnDarknessChanged;
    }
    private void Update()
    {
        CheckForDarkness();
    }
    private void CheckForDarkness()
    {
        if(item.currentLocation == null)
        {
            OnDarknessChanged(0f);
        }
        else
        {
            OnDarknessChanged(item.currentLocation.GetDarkness());
        }
    }
    private void OnDarknessChanged(float newDarkness)
    {
        // Example: an authored intensity of 3 at darkness 0.5 gives 1 + 2 × 0.5 = 2; at darkness 1
        // it gives 1.
        light2D.intensity = 1f + (intensity * (1f-newDarkness));
        light2D.volumeIntensity = volumeIntensity * ( 1f-newDarkness);
        // Volumetric light is turned off once it is nearly invisible and otherwise restored to its
        // authored setting.
        if(light2D.volumeIntensity < 0.01f)
        {
            light2D.volumeIntensityEnabled = false;
        }
        else
        {
            light2D.volumeIntensityEnabled = volumetricEnabled;
        }
        if (image!=null)
        {
            var color = image.color;
            color.a = imageAlpha * (1f-newDarkness);
            image.color = color;
        }
    }
}
