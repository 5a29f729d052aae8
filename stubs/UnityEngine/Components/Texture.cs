// Stand-in for UnityEngine: textures. Texture2D keeps a real pixel array; RenderTexture holds its settings; nothing draws.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        private Color[] pixels;

        public Texture2D(int width, int height)
        {
            base.width = width;
            base.height = height;
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (pixels == null) pixels = new Color[width * height];
            pixels[Index(x, y)] = color;
        }

        /// <summary>
        /// Does nothing here, while Unity's Apply uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }

        /// <summary>Copies from the active render texture; nothing is ever drawn there, so the area read becomes clear.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            if (pixels == null) return;
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    if (destX + x < width && destY + y < height) pixels[Index(destX + x, destY + y)] = default;
        }

        /// <summary>
        /// Coordinates outside the texture are always clamped here, while Unity clamps or repeats
        /// them according to the texture's wrap mode.
        /// </summary>
        private int Index(int x, int y)
            => Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1);
    }

    public enum RenderTextureFormat { Default }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        public int depth { get; set; }
        public bool autoGenerateMips { get; set; } = true;
        public bool useMipMap { get; set; }
        public uint updateCount { get; private set; }

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            base.width = width;
            base.height = height;
            this.depth = depth;
        }

        public void IncrementUpdateCount() => updateCount++;
    }
}
