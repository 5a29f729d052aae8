/*
 * Holds an array of tick sprites.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/LetterTicks"))]
public class LetterTicks : ScriptableObject
{
    public Sprite[] tickSprites;
}
