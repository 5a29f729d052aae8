/*
 * Base for editor buttons that each carry one data asset. A click highlights the button and raises
 * onSelect with it. Hovering always shows the highlight, and leaving restores it to the selected
 * state. UpdateVisuals and OnDeselect let the owning tab change selection without raising the
 * event. The Button component is fetched once, on first enable, and the click listener exists only
 * while the button is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public abstract class LabelSelectButton<T> : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler where T : ScriptableObjectWithID
{
    public T data
    {
        get; private set;
    }

    [SerializeField] GameObject highlight;

    bool isSelected;

    public delegate void OnSelectEvent(LabelSelectButton<T> labelSelectButton);
    public event OnSelectEvent onSelect;

    private Button button;

    private void OnEnable()
    {
        if(button == null)
        {
            button = GetComponent<Button>();
        }
        button.onClick.AddListener(OnClick);
    }

    private void OnDisable()
    {
        button.onClick.RemoveListener(OnClick);
    }

    public virtual void SetData(T _data)
    {
        this.data = _data;
    }

    void OnClick()
    {
        OnSelect();
    }

    void OnSelect()
    {
        UpdateVisuals(true);
        onSelect?.Invoke(this);
    }

    public void OnDeselect()
    {
        UpdateVisuals(false);
    }

    public void UpdateVisuals(bool active)
    {
        this.isSelected = active;
        highlight.SetActive(active);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        highlight.SetActive(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        highlight.SetActive(isSelected);
    }
}
