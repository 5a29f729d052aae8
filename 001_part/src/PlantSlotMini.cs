using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A small drop target that lights up while any plant is dragged and passes a dropped plant on to
/// its full-size slot.
/// </summary>
public class PlantSlotMini : MonoBehaviour, IDropHandler
{
    [SerializeField] private PlantSlot plantSlot;
    [SerializeField] private GameObject highlight;

    private void OnEnable()
    {
        Plant.onStartedDragging += OnStartDraggingPlant;
        Plant.onStoppedDragging += OnStoppedDraggingPlant;
        highlight.SetActive(false);
    }

    private void OnDisable()
    {
        Plant.onStartedDragging -= OnStartDraggingPlant;
        Plant.onStoppedDragging -= OnStoppedDraggingPlant;
    }

    private void OnStartDraggingPlant(Plant plant)
    {
        highlight.SetActive(true);
    }

    private void OnStoppedDraggingPlant(Plant plant)
    {
        OnStopDraggingPlant();
    }

    public void OnStopDraggingPlant()
    {
        highlight.SetActive(false);
    }

    public void OnDrop(PointerEventData eventData)
    {
        Plant plant = eventData.pointerDrag != null ? eventData.pointerDrag.GetComponent<Plant>() : null;
        if (plant != null && plantSlot.gameObject.activeInHierarchy)
            plantSlot.AcceptPlant(plant);
    }
}
