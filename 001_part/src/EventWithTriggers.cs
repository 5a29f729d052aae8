/*
 * Pairs the required trigger checks with the ending data they lead to.
 */
using System;

[Serializable]
public class EventWithTriggers
{
    public TriggerCheck[] requiredTriggers;
    public EndingData eventData;
}
