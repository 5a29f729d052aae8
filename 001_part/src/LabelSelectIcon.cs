/*
 * Icon button that shows the sprite at native size times iconScale, with no 0.7 factor as Label
 * applies. It hides the image when the icon has no sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LabelSelectIcon : LabelSelectButton<LabelIcon>
{
    [SerializeField] private Image image_Icon;

    public override void SetData(LabelIcon labelIcon)
    {
        base.SetData(labelIcon);

        if(labelIcon.sprite == null)
        {
            image_Icon.gameObject.SetActive(false);
            return;
        }

        image_Icon.gameObject.SetActive(true);

        image_Icon.sprite = labelIcon.sprite;
        image_Icon.SetNativeSize();
        image_Icon.rectTransform.localScale = Vector3.one * labelIcon.iconScale;
    }
}
