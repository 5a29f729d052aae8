/*
 * Base for the label editor tabs. On enable it fills its buttons through UpdateData, highlights
 * the button whose data is the inspected item's saved value and subscribes to each button's
 * onSelect. A selection moves the highlight and calls SaveLabelData. Subclasses supply the lookup,
 * the fill and the save. When disableOnActualDisable is set, AnimateOut deactivates the object
 * after its animation and OnDisable calls DisableScaleDown.
 */
using UnityEngine;

public abstract class LabelTab<T> : MonoBehaviour where T : ScriptableObjectWithID
{
    [SerializeField] protected LabelDataGetter labelDataGetter;
    [SerializeField] RuntimeItemReference runtimeItem;
    [SerializeField] protected RuntimeItemReference currentlyInspectedItem;

    [SerializeField] protected bool disableOnActualDisable;
    [SerializeField] protected LabelSelectButton<T>[] selectButtons;

    [SerializeField] protected AnimationGroup animationGroup;

    protected LabelSelectButton<T> currentlySelectedButton;

    protected abstract T GetLabelData(ItemData itemData);

    protected abstract void UpdateData();

    protected abstract void SaveLabelData();

    protected void DeselectAll()
    {
        for (int i = 0; i < selectButtons.Length; i++)
        {
            selectButtons[i].OnDeselect();
        }
    }

    /// <summary>
    /// The previous button is deselected first so at most one highlight stays on through selection.
    /// </summary>
    void SetCurrentlySelected(LabelSelectButton<T> label)
    {
        if (currentlySelectedButton != null)
        {
            currentlySelectedButton.OnDeselect();
        }

        currentlySelectedButton = label;
        currentlySelectedButton.UpdateVisuals(true);
    }

    /// <summary>
    /// Matches by reference. With no inspected item it looks for a button with null data. If none
    /// matches, it logs an error and keeps the previous selection.
    /// </summary>
    protected void SetCurrentlySelectedFromSavedLabel()
    {
        T currentSavedLabel;

        if (currentlyInspectedItem.data == null || currentlyInspectedItem.data.itemData == null)
        {
            currentSavedLabel = null;
        }
        else
        {
            currentSavedLabel = GetLabelData(currentlyInspectedItem.data.itemData);
        }

        for (int i = 0; i < selectButtons.Length; i++)
        {
            if (selectButtons[i].data == currentSavedLabel)
            {
                SetCurrentlySelected(selectButtons[i]);
                return;
            }
        }

        Debug.LogError("Couldn't find saved label");
    }

    void Start()
    {
        
    }

    protected virtual void OnEnable()
    {
        // The buttons are filled before matching, because matching reads their data.
        UpdateData();
        SetCurrentlySelectedFromSavedLabel();

        for (int i = 0; i < selectButtons.Length; i++)
        {
            selectButtons[i].onSelect += OnLabelSelected;
        }
    }

    protected virtual void OnDisable()
    {
        for(int i = 0; i < selectButtons.Length; i++)
        {
            selectButtons[i].onSelect -= OnLabelSelected;
        }

        if (disableOnActualDisable)
        {
            SimpleAnimation.DisableScaleDown(gameObject);
        }
    }

    void OnLabelSelected(LabelSelectButton<T> labelSelectButton)
    {
        SetCurrentlySelected(labelSelectButton);
        SaveLabelData();
    }

    public virtual void AnimateIn()
    {
        animationGroup.AnimateIn();
    }

    public virtual void AnimateOut()
    {
        if (disableOnActualDisable)
        {
            animationGroup.AnimateOut(OnAnimatedOut);
        }
        else
        {
            animationGroup.AnimateOut(null);
        }
    }

    void OnAnimatedOut()
    {
        gameObject.SetActive(false);
    }
}
