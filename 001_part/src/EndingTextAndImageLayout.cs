/*
 * Ending panel that fades in on start and stacks instantiated text and image prefabs inside a
 * container, one per AddText or AddImage call, in call order.
 */
using UnityEngine;

public class EndingTextAndImageLayout : MonoBehaviour
{
    // Set in inspector
    [SerializeField] TextLayout prefab_TextLayout;
    [SerializeField] ImageLayout prefab_ImageLayout;
    [SerializeField] RectTransform container;

    [SerializeField] AnimationGroup anims;  // Fade-in

    public void AddText(string text)
    {
        Instantiate(prefab_TextLayout, container).SetText(text);
    }

    public void AddImage(Sprite sprite)
    {
        Instantiate(prefab_ImageLayout, container).SetImage(sprite);
    }

    void Start()
    {
        anims.AnimateIn(null, false);
    }
}
