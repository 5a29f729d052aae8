using UnityEngine.UI;

/// <summary>
/// An invisible graphic that only catches pointer raycasts, for clickable areas without an image.
/// </summary>
public class Touchable : Graphic
{
}
