using UnityEngine;

/// <summary>
/// An older desk envelope: which envelope style draws it (1-based), the letter inside and the
/// explore tokens earned by opening it.
/// </summary>
[CreateAssetMenu(menuName = ("Data/EnvelopeData"))]
public class EnvelopeData : ItemData
{
    public int envelopeStyle = 1;
    public LetterData letter;
    public float exploreTokensToEarn;
}
