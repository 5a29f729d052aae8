using UnityEngine;

/// <summary>
/// Ending page that stacks text and image blocks inside the container in the order they are added.
/// </summary>
public class EndingTextAndImageLayout : MonoBehaviour
{
    // Set in inspector
    [SerializeField] TextLayout prefab_TextLayout;
    [SerializeField] ImageLayout prefab_ImageLayout;
    [SerializeField] RectTransform container;

    [SerializeField] AnimationGroup anims;  // Fade-in

    public void AddText(string text)
    {
        var text1 = Instantiate(prefab_TextLayout, container);
        text1.SetText(text);
    }

    public void AddImage(Sprite sprite)
    {
        var text1 = Instantiate(prefab_ImageLayout, container);
        text1.SetImage(sprite);
    }

    void Start()
    {
        anims.AnimateIn(null, false);
    }
}
