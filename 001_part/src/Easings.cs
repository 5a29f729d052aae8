/// <summary>
/// Easing curves over a time from 0 to 1.
/// </summary>
public static class Easings
{
    public static float Linear(float t)
    {
        return t;
    }
}
