/*
 * Shows a highlight while its object is the EventSystem selection and reports changes through
 * onSelected, which passes flourishPosition, and onDeselected. With selectOnMouseOver and the
 * mouse control scheme, hovering selects the object.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class SelectHandler : MonoBehaviour, ISelectHandler, IDeselectHandler, IPointerEnterHandler
{
    public event Action<Transform> onSelected;
    public event Action onDeselected;
    
    [SerializeField] private Transform flourishPosition;
    [SerializeField] private GameObject highlight;
    [SerializeField] private SimpleAnimation highlightAnim;
    [SerializeField] private bool selectOnMouseOver;

    private void Awake()
    {
        highlight.SetActive(false);
    }

    public void OnSelect(BaseEventData eventData)
    {
        highlight.SetActive(true);
        highlightAnim.AnimateIn();
        onSelected?.Invoke(flourishPosition);
    }

    public void OnDeselect(BaseEventData eventData)
    {
        onDeselected?.Invoke();
        // The highlight is hidden only after the out animation completes.
        highlightAnim.AnimateOut(delegate { highlight.SetActive(false); });
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Skipped when already selected, so hovering again does not rerun the select animation.
        if (EventSystem.current.currentSelectedGameObject != gameObject)
        {
            if (selectOnMouseOver && InputManager.currentControlScheme == ControlScheme.mouseScheme)
            {
                EventSystem.current.SetSelectedGameObject(null);
                EventSystem.current.SetSelectedGameObject(gameObject);
            }
        }
    }
}
