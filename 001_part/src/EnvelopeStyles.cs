using UnityEngine;

/// <summary>
/// The older envelope looks; an envelope's style number 1 is envelopes[0].
/// </summary>
[CreateAssetMenu(menuName = ("Data/EnvelopeStyles"))]
public class EnvelopeStyles : ScriptableObject
{
    public EnvelopeStyle[] envelopes;
}
