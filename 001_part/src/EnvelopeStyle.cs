using UnityEngine;

/// <summary>
/// The layers of one older envelope look, drawn back to front: back, middle, then the two flaps.
/// </summary>
[System.Serializable]
public class EnvelopeStyle
{
    public Sprite back;
    public Sprite middle;
    public Sprite top1;
    public Sprite top2;
}
