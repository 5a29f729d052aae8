/*
 * Sequenced event carrying an audio clip and its volume, which defaults to 1.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/SequencedEvent/SFXEvent"))]
public class SFXEvent : SequencedEvent
{
    public AudioClip sfx;
    public float sfxVolume = 1f;
}
