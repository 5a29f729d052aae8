/*
 * Sequenced event holding two item requirements and two event branches, named A and B.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Data/SequencedEvent/ItemChoice")]
public class ItemChoiceEvent : SequencedEvent
{
    public ItemRequiredEvent itemA;
    public ItemRequiredEvent itemB;

    public SequencedEvent[] branchA;
    public SequencedEvent[] branchB;
}
