/*
 * Base type for step assets in an event sequence; it adds no members.
 */
using UnityEngine;
using UnityEngine.Rendering;

public abstract class SequencedEvent : ScriptableObjectWithID
{
}
