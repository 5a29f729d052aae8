/// <summary>
/// Holds 18 entries. Indexing past the end throws.
/// </summary>
public class Numerals
{
    public static string[] numeralList = new[]
    {
        "I", "II", "III", "IV", "V", "VI", "VII", "VIII", "IX", "X", "XI", "XII", "XIII", "XIV", "XV", "XVI", "XVII", "XVIII"
    };
}
