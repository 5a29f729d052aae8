/*
 * Registers with ActiveUIManager every time it is enabled. Activating or deactivating its UI area
 * turns its CanvasGroup's interaction and raycast blocking on or off, and does nothing when no
 * CanvasGroup is assigned.
 */
using UnityEngine;

public class LabelEditor : MonoBehaviour, IUIArea
{
    [SerializeField] CanvasGroup canvasGroup;

    void OnEnable() 
    {
        ActiveUIManager.ActivateUIArea(this);
    }

    public void OnActivateUIArea()
    {
        if (canvasGroup != null)
        {
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
        }
    }

    public void OnDeactivateUIArea()
    {
        if (canvasGroup != null)
        {
            canvasGroup.interactable = false;
            canvasGroup.blocksRaycasts = false;
        }
    }
}
