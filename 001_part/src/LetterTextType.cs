/// <summary>
/// The role of a block of text on a letter; picks its font and style.
/// </summary>
public enum LetterTextType
{
    Text,
    Title,
    Caption
}
