namespace BrasaVio
{
    /// <summary>
    /// Names the Scene_EndOfDay scene in code, so that nameof(Scene_EndOfDay) gives the scene's name.
    /// </summary>
    public static class Scene_EndOfDay
    {
    }
}
