/*
 * Sequenced event that pairs a text event with an image event.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/SequencedEvent/EndingTextWithImageEvent"))]
public class EndingTextWithImageEvent : SequencedEvent
{
    public TextEvent textEvent;
    public ImageEvent imageEvent;
}
