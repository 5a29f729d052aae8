/*
 * Looks up button sprites by button index and frame index in the serialized ButtonAnim array.
 */
using UnityEngine;

public class ButtonAnims : MonoBehaviour
{
    public ButtonAnim[] anims;

    public int GetLengthDown(int buttonIndex)
    {
        return anims[buttonIndex].imageSequenceDown.Length;
    }
    
    public int GetLengthUp(int buttonIndex)
    {
        return anims[buttonIndex].imageSequenceUp.Length;
    }

    public Sprite GetSpriteDown(int buttonIndex, int frameIndex)
    {
        return anims[buttonIndex].imageSequenceDown[frameIndex];
    }
    
    public Sprite GetSpriteUp(int buttonIndex, int frameIndex)
    {
        // Release frames are read backwards: with 5 frames, frame 0 returns the sprite at index 4
        // and frame 4 returns the one at index 0.
        frameIndex = anims[buttonIndex].imageSequenceUp.Length - 1 - frameIndex;
        return anims[buttonIndex].imageSequenceUp[frameIndex];
    }

    public Sprite GetSpriteComplete(int buttonIndex)
    {
        return anims[buttonIndex].image_Complete;
    }
    
    public Sprite GetSpriteDownMagic(int buttonIndex, int frameIndex)
    {
        return anims[buttonIndex].imageSequenceDown_Magic[frameIndex];
    }
    
    public Sprite GetSpriteUpMagic(int buttonIndex, int frameIndex)
    {
        // Uses the same reversal as GetSpriteUp, over the magic release sequence.
        frameIndex = anims[buttonIndex].imageSequenceUp_Magic.Length - 1 - frameIndex;
        return anims[buttonIndex].imageSequenceUp_Magic[frameIndex];
    }
}
