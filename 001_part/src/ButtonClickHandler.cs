using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the game's buttons: while enabled, a click on the Button of the same object calls
/// OnClick.
/// </summary>
[RequireComponent(typeof(Button))]
public abstract class ButtonClickHandler : MonoBehaviour
{
    private Button button;

    protected abstract void OnClick();

    protected virtual void OnEnable()
    {
        if (button == null)
        {
            button = GetComponent<Button>();
        }
        button.onClick.AddListener(OnClick);
    }

    protected virtual void OnDisable()
    {
        button.onClick.RemoveListener(OnClick);
    }
}
