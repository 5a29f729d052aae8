/*
 * Base for components that send a sibling DynamicUIButton's clicks to an abstract OnClick,
 * subscribing while enabled and clickable and unsubscribing when disabled.
 */
using UnityEngine;

public abstract class DynamicButtonClickHandler : MonoBehaviour
{
    private DynamicUIButton button;
    private bool canClick = true;
    protected abstract void OnClick();

    protected virtual void OnEnable()
    {
        if (button == null)
        {
            button = GetComponent<DynamicUIButton>();
        }
        // canClick keeps a DisableButton call in force across disable and enable cycles, so
        // re-enabling the object does not subscribe again.
        if (canClick)
        {
            AddListeners();
        }
    }
    protected virtual void OnDisable()
    {
        RemoveListeners();
    }
    public void EnableButton()
    {
        canClick = true;
        AddListeners();
    }
    public void DisableButton()
    {
        canClick = false;
        RemoveListeners();
    }
    private void AddListeners()
    {
        button.AddListener(OnClick);
    }
    private void RemoveListeners()
    {
        button.RemoveListener(OnClick);
    }
}
