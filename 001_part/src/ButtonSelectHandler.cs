/*
 * Drives a menu button's look from UI selection events. Selection hides the background, shows and
 * animates in the highlight and label, tweens the flourishes onto the button and applies the
 * selected colour; deselection reverses each step. Under the mouse control scheme, pointer hover
 * becomes a selection, so mouse and gamepad go through the same visual path.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Localization;
using TMPro;

public class ButtonSelectHandler : MonoBehaviour, ISelectHandler, IDeselectHandler, IPointerEnterHandler
{
    [SerializeField] private GameObject leftAndRightFlourishes;
    [SerializeField] private GameObject background;
    [SerializeField] private GameObject highlight;
    [SerializeField] private SimpleAnimation highlightAnim;
    [SerializeField] private TextMeshProUGUI text_ButtonLabel;
    [SerializeField] private SimpleAnimation textAnim;
    [SerializeField] private Color color_Unselected;
    [SerializeField] private Color color_Selected;

    private void Awake()
    {
        highlight.SetActive(false);
        text_ButtonLabel.color = color_Unselected;

        // Awake first resets to the unselected look, then reapplies the selected look if the event
        // system already has this button selected, so a button that starts selected still shows
        // it.
        if(EventSystem.current.currentSelectedGameObject == gameObject)
        {
            SetSelectedVisuals();
        }
    }

    public void OnSelect(BaseEventData eventData)
    {
        SetSelectedVisuals();
    }

    private void SetSelectedVisuals()
    {
        background.SetActive(false);
        highlight.SetActive(true);

        highlightAnim.AnimateIn();
        textAnim.AnimateIn();

        leftAndRightFlourishes.SetActive(true);
        // Cancelling first stops any tween still running on the flourishes before a new elastic
        // move toward this button begins.
        LeanTween.cancel(leftAndRightFlourishes);
        LeanTween.move(leftAndRightFlourishes, transform, 0.5f).setEase(LeanTweenType.easeOutElastic);

        text_ButtonLabel.color = color_Selected;
    }

    public void OnDeselect(BaseEventData eventData)
    {
        leftAndRightFlourishes.SetActive(false);
        background.SetActive(true);

        // The highlight object is deactivated only in the out animation's callback, so the
        // animation stays visible until it finishes.
        highlightAnim.AnimateOut(() => highlight.SetActive(false));
        textAnim.AnimateOut();

        text_ButtonLabel.color = color_Unselected;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if(EventSystem.current.currentSelectedGameObject != gameObject && InputManager.currentControlScheme == ControlScheme.mouseScheme)
        {
            // Hover moves the selection only when this button is not already selected and the
            // mouse scheme is active. Clearing first makes the previous object get its deselect
            // before this one is selected.
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(gameObject);
        }
    }
}
