/*
 * Sequenced event carrying a single integer amount.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/SequencedEvent/GetDreadEvent"))]
public class GetDreadEvent : SequencedEvent
{
    public int amount;
}
