/*
 * Receives EventSystem selection events for this object and takes no action on them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScrollRectChildSelectHandler : MonoBehaviour, ISelectHandler
{
    ScrollRect scrollRect;

    public void OnSelect(BaseEventData eventData)
    {
    }
}
