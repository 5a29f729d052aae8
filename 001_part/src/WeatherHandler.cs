/*
 * Applies the current day's weather at Start: the rain material and ambient loop, the rain and
 * non-rain object sets, the overlay, and the outside light settings. On stormy days it schedules
 * lightning through LeanTween delayed calls tied to this GameObject. Each strike starts a chain of
 * flashes and a delayed thunder clap, then schedules the next strike. Each flash fades a white
 * highlight and a 2D light to zero over half a second and then hides both.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering.Universal;

public class WeatherHandler : MonoBehaviour
{
    [SerializeField] private Image image_Overlay;
    [SerializeField] private RawImage rawImage_Outside;
    [SerializeField] private Material material_LightRain;
    [SerializeField] private Material material_HeavyRain;
    
    [SerializeField] private DaysData allVisits;
    [SerializeField] private GameObject[] rainObjects;
    [SerializeField] private GameObject[] notRainObjects;
    [SerializeField] private GameObject[] rainObjects_MorePerformant;

    [SerializeField] private Light2D lightningLight;
    [SerializeField] private Image lightningHighlight;
    [SerializeField] private AlcoveDisplayHandler alcoveDisplayHandler;
    [SerializeField] private MapEvent mapEvent;

    private float chainedLightning;
    [SerializeField] private Light2D outsideLight;

    private void Start()
    {
        Day day = allVisits.GetCurrentDay();
        if (day.weather.rain == RainType.Light)
        {
            rawImage_Outside.material = material_LightRain;
            SoundManager.PlayAmbientSFXLoop(SoundManager.Instance.sfx.ambience_LightRain, 1f, 0.3f);
        }
        else if (day.weather.rain == RainType.Heavy)
        {
            rawImage_Outside.material = material_HeavyRain;
            SoundManager.PlayAmbientSFXLoop(SoundManager.Instance.sfx.ambience_HeavyRain, 1f, 0.3f);
        }
        else if (day.weather.ambience != null)
        {
            // Non-rain ambience also gets a random time between zero and the clip length as an
            // extra argument.
            SoundManager.PlayAmbientSFXLoop(day.weather.ambience, 1f, day.weather.ambienceVolume, Random.Range(0f, day.weather.ambience.length));
        }
        
        // Exactly one of these two object sets is active, depending on whether it rains at all.
        Utilities.SetObjectsActive(rainObjects, day.weather.rain != RainType.None);
        Utilities.SetObjectsActive(notRainObjects, day.weather.rain == RainType.None);
        
        image_Overlay.gameObject.SetActive(day.weather.includeOverlay);
        image_Overlay.color = day.weather.lightColour;
        outsideLight.color = day.weather.lightColour;
        outsideLight.intensity = day.weather.lightIntensity;
        outsideLight.volumeIntensity = day.weather.volumetricIntensity;

        if (day.weather.isStormy)
        {
            StartWaitingForLightning();
        }
        
        // The lightning visuals start hidden and appear only while DoFlash is running.
        HideLightningLights();
    }

    private void OnDestroy()
    {
        // Cancels the pending delayed calls registered on this GameObject, so no strike or flash
        // callback runs after destruction.
        LeanTween.cancel(gameObject);
    }

    private void StartWaitingForLightning()
    {
        // The next strike comes 10 to 100 seconds later. DoLightning calls this again, so once
        // started, strikes repeat for the object's lifetime.
        LeanTween.delayedCall(gameObject, Random.Range(10f, 100f), DoLightning);
    }

    private void DoLightning()
    {
        // Resets the chain counter so each strike can chain up to its own limit.
        chainedLightning = 0;
        Flash();
        LeanTween.delayedCall(gameObject, Random.Range(0.2f, 2f), DoThunderClap);
        StartWaitingForLightning();
    }

    private void Flash()
    {
        // There is no flash while the alcove or the map event is active, and this return also ends
        // the chain. The thunder clap is scheduled separately in DoLightning, so it still plays.
        if (alcoveDisplayHandler.alcoveIsActive || mapEvent.eventIsActive) return;
        chainedLightning++;
        DoFlash(Random.Range(0.4f, 0.9f));
        
        // chance of another flash soon after
        if (Random.Range(0, 2) == 0 && chainedLightning < 6f)
        {
            // Random.Range(0, 2) gives 0 or 1, so the chance is 50%. The counter is raised before
            // this check, so a chain stops after at most six flashes.
            LeanTween.delayedCall(gameObject, Random.Range(0.1f, 0.3f), Flash);
        }
    }
    
    private void DoThunderClap()
    {
        SoundManager.PlayRandom(SoundManager.Instance.sfx.thunder, 0.4f);
    }

    public void DoFlash(float intensity = 1f)
    {
        lightningHighlight.gameObject.SetActive(true);
        lightningLight.gameObject.SetActive(true);
        lightningHighlight.color = Color.white;
        // Cancels the fade and value tweens still running on the highlight, so a chained flash
        // restarts from full strength instead of competing with an older fade.
        LeanTween.cancel(lightningHighlight.gameObject);
        float duration = 0.5f;
        LeanTween.alpha(lightningHighlight.rectTransform, 0f, duration).setOnComplete(HideLightningLights);
        SetLightIntensity(intensity);
        // The light goes from five times the intensity down to zero. For example, an intensity of
        // 0.6 starts the light at 3.
        LeanTween.value(lightningHighlight.gameObject, intensity, 0f, duration).setOnUpdate(SetLightIntensity);
    }

    private void SetLightIntensity(float val)
    {
        lightningLight.intensity = val * 5f;
    }

    private void HideLightningLights()
    {
        lightningHighlight.gameObject.SetActive(false);
        lightningLight.gameObject.SetActive(false);
    }
}
