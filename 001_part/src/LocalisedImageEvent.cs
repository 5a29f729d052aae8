/*
 * Sequenced event whose sprite is a LocalizedSprite, so the image can differ for each locale.
 */
using UnityEngine;
using UnityEngine.Localization;

[CreateAssetMenu(menuName = ("Data/SequencedEvent/LocalizedImageEvent"))]
public class LocalisedImageEvent : SequencedEvent
{
    public LocalizedSprite sprite;
}
