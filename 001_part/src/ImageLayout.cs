/*
 * Shows a sprite on a UI image and resizes the image to the sprite's native size.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageLayout : MonoBehaviour
{
    [SerializeField] private Image image;

    public void SetImage(Sprite sprite)
    {
        image.sprite = sprite;
        image.SetNativeSize();
    }
}
