/*
 * Letter content block made of a single sprite.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/LetterContent/Image"))]
public class LetterImage : LetterContent
{
    public Sprite sprite;
}
