/*
 * Sprite frames for one button: press, release, the magic variants of both, and a completed
 * sprite.
 */
using UnityEngine;

[System.Serializable]
public class ButtonAnim
{
    public Sprite[] imageSequenceDown;
    public Sprite[] imageSequenceUp;
    public Sprite[] imageSequenceDown_Magic;
    public Sprite[] imageSequenceUp_Magic;
    public Sprite image_Complete;
}
