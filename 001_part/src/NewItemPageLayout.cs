/*
 * Fills and animates a two-page item spread from an ItemData. DisplayItemPage always builds the
 * left page, and builds the right page only when the item has a sketch; each built page first gets
 * the page sprite at its native size. The right page's active state then decides both animations:
 * the entry animation group plays only when that page is showing, and AnimateOut adds the sideways
 * split only in that case.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewItemPageLayout : MonoBehaviour
{
    [SerializeField] Sprite pageTexture;
    [SerializeField] Image image_PageLeft;
    [SerializeField] Image image_PageRight;
    [SerializeField] ItemBookPageLeft itemPageLeft;
    [SerializeField] ItemBookPageRight itemPageRight;
    [SerializeField] AnimationGroup anims;

    public void DisplayItemPage(ItemData itemData)
    {
        // With no sketch the right page object is only deactivated, so its image and contents keep
        // whatever they held for the previous item.
        if (itemData.sketch == null)
        {
            // If no sketch, only show the left part of the page
            itemPageRight.gameObject.SetActive(false);
        }
        else
        {
            // Draw right part of page
            itemPageRight.gameObject.SetActive(true);
            image_PageRight.sprite = pageTexture;
            image_PageRight.SetNativeSize();
            itemPageRight.BuildPage(itemData);
        }
        // Draw left part of page
        image_PageLeft.sprite = pageTexture;
        image_PageLeft.SetNativeSize();
        itemPageLeft.BuildPage(itemData);

        AnimateIn();
    }

    private void AnimateIn()
    {
        if (itemPageRight.gameObject.activeInHierarchy)
        {
            anims.AnimateIn();
        }
    }

    /// <summary>
    /// Each motion is split into two phases of half the given time, and the second tween on each
    /// property is delayed by halfTime so the two run back to back. For time = 1, the pages grow to
    /// 1.1 and rise to y 300 over 0.5 s, then shrink to zero and fall to y -500 over the next 0.5
    /// s.
    /// </summary>
    public void AnimateOut(float time = 1.0f)
    {
        float halfTime = time * 0.5f;
        LeanTween.scale(itemPageLeft.gameObject, Vector3.one * 1.1f, halfTime).setEase(LeanTweenType.easeInOutCubic);
        LeanTween.scale(itemPageRight.gameObject, Vector3.one * 1.1f, halfTime).setEase(LeanTweenType.easeInOutCubic);
        LeanTween.scale(itemPageLeft.gameObject, Vector3.zero, halfTime).setDelay(halfTime).setEase(LeanTweenType.easeInCubic);
        LeanTween.scale(itemPageRight.gameObject, Vector3.zero, halfTime).setDelay(halfTime).setEase(LeanTweenType.easeInCubic);

        if (itemPageRight.gameObject.activeInHierarchy)
        {
            // Pages pull apart
            LeanTween.moveLocalX(itemPageLeft.gameObject, -600, halfTime).setEase(LeanTweenType.easeInOutCubic);
            LeanTween.moveLocalX(itemPageRight.gameObject, 600, halfTime).setEase(LeanTweenType.easeInOutCubic);

            // Pages move back to center
            LeanTween.moveLocalX(itemPageLeft.gameObject, 0, halfTime).setDelay(halfTime).setEase(LeanTweenType.easeInCubic);
            LeanTween.moveLocalX(itemPageRight.gameObject, 0, halfTime).setDelay(halfTime).setEase(LeanTweenType.easeInCubic);
        }

        // Pages shoot upwards
        LeanTween.moveLocalY(itemPageLeft.gameObject, 300, halfTime).setEase(LeanTweenType.easeInOutCubic);
        LeanTween.moveLocalY(itemPageRight.gameObject, 300, halfTime).setEase(LeanTweenType.easeInOutCubic);

        // Pages move down below screen
        LeanTween.moveLocalY(itemPageLeft.gameObject, -500, halfTime).setDelay(halfTime).setEase(LeanTweenType.easeInCubic);
        LeanTween.moveLocalY(itemPageRight.gameObject, -500, halfTime).setDelay(halfTime).setEase(LeanTweenType.easeInCubic);
    }
}
