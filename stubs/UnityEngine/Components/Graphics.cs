// Stand-in for UnityEngine: drawing calls; nothing is drawn, the texture only records that it was written to.
namespace UnityEngine
{
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) => dest?.IncrementUpdateCount();
        public static void Blit(Texture source, RenderTexture dest, Material mat) => dest?.IncrementUpdateCount();

        public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color)
            => RenderTexture.active?.IncrementUpdateCount();
    }

    public static class GL
    {
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadPixelMatrix(float left, float right, float bottom, float top) { }
    }
}
