using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An arrow that points at whichever selected button names it as its arrow, sitting at that
/// button's arrow position, and hides while no such button is selected.
/// </summary>
public class SelectedArrow : MonoBehaviour
{
    [SerializeField] private GameObject visuals;

    private void LateUpdate()
    {
        GameObject selected = EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null;
        ButtonSelectedHandler handler = selected != null ? selected.GetComponent<ButtonSelectedHandler>() : null;

        bool show = handler != null && handler.arrow == this && handler.arrowPosition != null;
        visuals.SetActive(show);
        if (show)
            transform.position = handler.arrowPosition.position;
    }
}
