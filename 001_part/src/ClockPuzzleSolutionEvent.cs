/*
 * Sequenced event holding a moon sprite and the clock puzzle's solution as an array of booleans.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/SequencedEvent/ClockPuzzleSolutionEvent"))]
public class ClockPuzzleSolutionEvent : SequencedEvent
{
    public Sprite moonSprite;
    public bool[] solution;
}
