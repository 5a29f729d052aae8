/*
 * Asset holding one weather setup: rain type, light colour and intensities, a storm flag, an
 * overlay flag, and an ambience clip with its volume.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Data/WeatherData")]
public class WeatherData : ScriptableObject
{
    public RainType rain;
    public Color lightColour;
    public bool isStormy;
    public AudioClip ambience;

    public bool includeOverlay = true;
    public float lightIntensity = 0.8f;
    public float volumetricIntensity = 0.35f;

    public float ambienceVolume = 1f;
}
