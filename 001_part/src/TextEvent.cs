/*
 * Sequenced event carrying one localized text.
 */
using UnityEngine;
using UnityEngine.Localization;

[CreateAssetMenu(menuName = ("Data/SequencedEvent/TextEvent"))]
public class TextEvent : SequencedEvent
{
    public LocalizedString text;
}
