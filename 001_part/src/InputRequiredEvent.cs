/*
 * Sequenced event with no fields; only its type tells it apart from other events.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/SequencedEvent/InputRequiredEvent"))]
public class InputRequiredEvent : SequencedEvent
{
}
