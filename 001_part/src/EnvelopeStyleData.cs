/*
 * Sprites for four envelope parts: top, top back, middle and back.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/EnvelopeStyleData"))]
public class EnvelopeStyleData : ScriptableObject
{
    public Sprite sprite_Top, sprite_TopBack, sprite_Middle, sprite_Back;
}
