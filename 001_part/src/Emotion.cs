/// <summary>
/// A character's face; plays the Spine animation "emotion_" plus the lower-case name.
/// </summary>
public enum Emotion
{
    Normal,
    Happy
}
