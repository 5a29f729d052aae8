/// <summary>
/// Which variant skin of a character's Spine skeleton: a is the plain one, b and c add a suffix.
/// </summary>
public enum CharacterSkin
{
    a,
    b,
    c
}
