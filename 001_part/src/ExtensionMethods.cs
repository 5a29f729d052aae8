using UnityEngine;

/// <summary>
/// Small helpers on engine and system types.
/// </summary>
public static class ExtensionMethods
{
    public static bool IsEven(this int value)
    {
        return value % 2 == 0;
    }

    /// <summary>
    /// The rect's world-space bounds, from its four world corners.
    /// </summary>
    public static Rect GetWorldRect(this RectTransform rectTransform)
    {
        Vector3[] corners = new Vector3[4];
        rectTransform.GetWorldCorners(corners);
        Vector2 min = Vector2.Min(corners[0], corners[2]);
        Vector2 max = Vector2.Max(corners[0], corners[2]);
        return new Rect(min, max - min);
    }

    /// <summary>
    /// Copies the render texture's pixels into a new readable texture of the same size.
    /// </summary>
    public static Texture2D ToTexture2D(this RenderTexture renderTexture)
    {
        Texture2D texture = new Texture2D(renderTexture.width, renderTexture.height);
        RenderTexture previous = RenderTexture.active;
        RenderTexture.active = renderTexture;
        texture.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
        texture.Apply();
        RenderTexture.active = previous;
        return texture;
    }

    public static void DestroyAllChildren(this Transform transform)
    {
        foreach (Transform child in transform)
        {
            Object.Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Turns the transform about z so its right side faces the target, plus angleOffset degrees.
    /// </summary>
    public static void LookAt2D(this Transform transform, Vector2 target, float angleOffset)
    {
        Vector2 direction = target - (Vector2)transform.position;
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + angleOffset;
        transform.rotation = Quaternion.Euler(0f, 0f, angle);
    }
}
