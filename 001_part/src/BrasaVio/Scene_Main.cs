namespace BrasaVio
{
    /// <summary>
    /// Names the Scene_Main scene in code, so that nameof(Scene_Main) gives the scene's name.
    /// </summary>
    public static class Scene_Main
    {
    }
}
