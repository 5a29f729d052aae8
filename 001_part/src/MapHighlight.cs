/*
 * A hoverable, clickable region on a map. When enabled, it fetches its Button and Image if they
 * are unassigned, subscribes to clicks, and sets the image to fully transparent white. Hovering
 * brings it to the front, animates it in and shows the map's tooltip. Leaving the region reverses
 * this, and clicking asks the map to explore this location.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MapHighlight : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public MapLocationData locationData;
    public SimpleAnimation anim;
    public Map map;
    public Button button;
    public Image image;
    Color color;

    private void OnEnable()
    {
        if(button == null)
            button = GetComponent<Button>();
        button.onClick.AddListener(OnClick);

        if (image == null)
            image = GetComponent<Image>();

        // The highlight starts invisible and relies on the animation to show it.
        color = Color.white;
        color.a = 0;
        image.color = color;
    }

    private void OnDisable()
    {
        button.onClick.RemoveListener(OnClick);
    }

    private void OnClick()
    {
        map.ExploreLocation(locationData, transform);
        SoundManager.PlaySingle(SoundManager.Instance.sfx.softButtonClick, 1f, false);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Moving the region to the last sibling makes it draw above overlapping highlights in the
        // UI.
        transform.SetAsLastSibling();
        Show();
        SoundManager.PlaySingle(SoundManager.Instance.sfx.softButtonOver, 1f, false);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Hide();
    }

    private void Show()
    {
        anim.AnimateIn();
        // A non-blank date takes priority in the tooltip. Otherwise the localized name is shown,
        // and it may be empty if the lookup fails.
        if (!string.IsNullOrWhiteSpace(locationData.locationDate))
            map.locationTooltip.Show(locationData.locationDate);
        else
            map.locationTooltip.Show(LocalizationHandler.GetLocalizedStringWhichIsAllowedToBeEmpty(locationData.locationName));
    }

    private void Hide()
    {
        anim.AnimateOut();
        map.locationTooltip.Hide();
    }
}
