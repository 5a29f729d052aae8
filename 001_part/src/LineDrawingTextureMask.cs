using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reveals a line image by stamping a brush into a transparent mask texture at world positions.
/// </summary>
public class LineDrawingTextureMask : MonoBehaviour
{
    // Set in inspector
    [SerializeField] Texture2D textureToDraw;
    [SerializeField] Material materialToApply;

    [SerializeField] Image image_Line;

    private RenderTexture renderTexture;
    /// <summary>
    /// Must match the pixel range used in DrawAtWorldPos and LoadPixelMatrix.
    /// </summary>
    private int resolution = 256;


    void Start()
    {
        // Create the render texture
        renderTexture = GetDefaultRenderTexture();

        // Apply the render texture to the image
        ApplyTextureToImageMaterial(renderTexture);
    }

    public void UpdateLine(Sprite lineSprite)
    {
        image_Line.sprite = lineSprite;
        image_Line.SetNativeSize();
    }

    RenderTexture GetDefaultRenderTexture()
    {
        // Resolution needs to be a multiple of the texture size
        RenderTexture newTexture = new RenderTexture(resolution, resolution, 0);
        newTexture.autoGenerateMips = false;

        // Starts fully transparent, so nothing of the line shows until brush stamps are drawn.
        Graphics.Blit(GetDefaultTexture(), newTexture);

        return newTexture;
    }

    Texture2D GetDefaultTexture()
    {
        Texture2D newTexture = new Texture2D(1, 1);
        Color col = new Color(0, 0, 0, 0);

        newTexture.SetPixel(0, 0, col);
        newTexture.Apply();

        return newTexture;
    }

    // Take the render texture and set it as the texture to use for the mask material
    // Masking must be set up to use this material on the image
    void ApplyTextureToImageMaterial(RenderTexture texture)
    {
        // This sets the texture on image_Line.material, so every image sharing that material shows
        // this mask.
        image_Line.material.SetTexture("_MaskTex", texture);
    }

    public void DrawAtWorldPos(Vector2 pos)
    {
        // This doesn't work if the canvas is scaling the image differently based on the camera or resolution
        // Need to convert these coords to a screen pos first
        pos = RectTransformUtility.WorldToScreenPoint(Camera.main, pos);

        // Then convert to the correct position on the canvas image
        RectTransformUtility.ScreenPointToLocalPointInRectangle(image_Line.rectTransform, pos, Camera.main, out Vector2 localPointOfCursor);

        // Need to work in the range 0 to rectWidth, 0 to rectHeight
        localPointOfCursor.x += image_Line.rectTransform.rect.width * 0.5f;
        localPointOfCursor.y += image_Line.rectTransform.rect.height * 0.5f;

        // Now the range should be 0 to 1, 0 to 1
        localPointOfCursor.x /= image_Line.rectTransform.rect.width;
        localPointOfCursor.y /= image_Line.rectTransform.rect.height;

        // Now we can convert it to the range 0 to 256, 0 to 256
        localPointOfCursor *= resolution;

        DrawTexture(textureToDraw, renderTexture, localPointOfCursor.x, localPointOfCursor.y, Color.white, 0.08f);
    }

    void DrawTexture(Texture2D srcTexture, RenderTexture renderTexture, float posX, float posY, Color colour, float sizeMultiplier)
    {
        // sizeMultiplier of 1 matches render texture size

        RenderTexture.active = renderTexture;
        GL.PushMatrix();
        // The top-left origin is why the drawing code flips y using the texture height.
        GL.LoadPixelMatrix(0, resolution, resolution, 0);
        // With sizeMultiplier 0.08, div is 12.5. A 64px brush is drawn about 10px wide and offset
        // by about 5px, so it stays centred on the point.
        float div = 1f / sizeMultiplier;
        Graphics.DrawTexture(new Rect(posX - srcTexture.width / div, renderTexture.height - posY - srcTexture.height / div, srcTexture.width / (div * 0.5f), srcTexture.height / (div * 0.5f)), srcTexture, new Rect(0, 0, 1, 1), 0, 0, 0, 0, colour);
        // Marks the texture as changed so the UI material picks up the edit.
        renderTexture.IncrementUpdateCount();
        GL.PopMatrix();
        RenderTexture.active = null;
    }
}
