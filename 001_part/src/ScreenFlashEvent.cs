/*
 * Sequenced event describing a screen flash: an HDR colour that also shows alpha, an intensity, a
 * time, and a sound clip with its volume.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/SequencedEvent/ScreenFlashEvent"))]
public class ScreenFlashEvent : SequencedEvent
{
    [ColorUsage(true, true)]
    public Color color;
    public float intensity = 1;
    public float time = 1;
    public AudioClip sfx;
    public float sfxVolume = 1f;
}
