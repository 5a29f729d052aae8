/*
 * Sequenced event holding an image event used as a divider.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/SequencedEvent/RevisitLocationEvent"))]
public class RevisitLocationEvent : SequencedEvent
{
    public ImageEvent divider;
}
