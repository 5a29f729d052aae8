/*
 * Sequenced event carrying one sprite. Other events also embed it, such as
 * EndingTextWithImageEvent and RevisitLocationEvent.
 */
using UnityEngine;
using UnityEngine.Localization;

[CreateAssetMenu(menuName = ("Data/SequencedEvent/ImageEvent"))]
public class ImageEvent : SequencedEvent
{
    public Sprite sprite;
}
